/*
 * Caches Resources.Load results by path in one static dictionary. Each hit refreshes the entry's
 * tick stamp, and CheckExprie drops entries idle past Res.Expired's limit. Res pairs the path and
 * the object with the Environment.TickCount of its last use.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    public class Res
    {
        string path;
        UnityEngine.Object obj;
        int lastActiveTime;

        public Res(string path,UnityEngine.Object obj)
        {
            this.path = path;
            this.obj = obj;
            lastActiveTime = Environment.TickCount;
        }

        public UnityEngine.Object Instance
        {
            get { return obj; }
        }

        public void UpdateActiveTime()
        {
            lastActiveTime = Environment.TickCount;
        }

        public bool Expired()
        {
            // Expires after more than 5 minutes (300000 ms) idle. Unchecked int subtraction keeps
            // this right across one TickCount wrap.
            return (Environment.TickCount - lastActiveTime) > 5 * TimeHelper.MINUTE;
        }
    }

    public class ResCache
    {
        static Debuger logger = DebugerHelper.GetLogger("ResCache");

        static Dictionary<string, Res> resDict = new Dictionary<string, Res>();

        public ResCache()
        {

        }

        
        public static UnityEngine.Object Get(string path)
        {
            Res resObj;
            if (resDict.TryGetValue(path,out resObj))
            {
                resObj.UpdateActiveTime();
            }
            else
            {
              UnityEngine.Object obj = Resources.Load(path);
              resObj = new Res(path, obj);
              // A miss is cached even when Resources.Load found nothing, so later calls for that
              // path return the cached null without loading again.
              resDict.Add(path, resObj);
            }

            return resObj.Instance;
        }

        public static void CheckExprie()
        {
            // Keys are collected first because removing from a Dictionary while enumerating it
            // throws. Removal only drops the entry and makes no unload call.
            List<string> expiredKeys = new List<string>();
            foreach (KeyValuePair<string,Res> item in resDict)
            {
                if (item.Value.Expired ())
                {
                    expiredKeys.Add (item.Key );
                }
            }
            foreach (string key in expiredKeys)
            {
                resDict.Remove (key);
            }
        }
    }
}
