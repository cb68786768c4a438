/*
 * Static logging to Unity's console: Debug and Error format the message, prefix it with the local
 * time and pass it to Debug.Log or Debug.LogError.
 */
using System;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    ///  日志管理类，替换cs自带的Debug类
    /// </summary>
    public class Debuger
    {
        string name = "Debuger";

        public Debuger(){ }

        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// objs is an empty array, not null, when no arguments follow, so Format always runs and
        /// any literal braces in content must be doubled, as {{ }}.
        /// </summary>
        public static void Debug(string content,params object[] objs)
        {
            if (objs != null)
            {
                content =string.Format (content,objs );
            }
            UnityEngine.Debug.Log(string.Format("[{0}] {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), content));
        }

        public static void Error(string content,params object [] objs)
        {
            if (objs != null)
            {
                content = string.Format(content, objs);
            }
            UnityEngine.Debug.LogError(string.Format("[{0}] {1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), content));
        }
    }
}
