/*
 * Loads key=value text files, one for each value of an enum, into TextFile dictionaries held by
 * the TextHelper singleton and keyed by the enum value's integer. LoadAllText must run before
 * GetTextFile can return anything. GetText then looks up a key and formats its text with
 * string.Format.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    public class TextFile
    {
        static Debuger logger = DebugerHelper.GetLogger("TextFile");

        /// <summary>
        /// 存储配置文件中内容的字典
        /// </summary>
        Dictionary<string, string> contentMap = new Dictionary<string, string>();

        public TextFile()
        {

        }

        public Dictionary<string, string> ContentMap
        {
            get { return contentMap; }
        }

        /// <summary>
        /// 获取关键字对应的文本内容，多个参数使用{0}来格式化替换
        /// </summary>
        /// <param name="keyWord">提示语关键字</param>
        /// <param name="objs">需要替换的参数</param>
        public string GetText(string keyWord, params object[] objs)
        {
            // A missing key returns null. objs is an empty array, not null, when no arguments are
            // passed, so Format always runs. A template with {0} but no argument, or with
            // unescaped braces, throws FormatException. For example, "Hp {0}" with 5 gives "Hp 5".
            string result;
            if (contentMap.TryGetValue(keyWord, out result))
            {
                if (objs != null)
                {
                    result = string.Format(result, objs);
                }
                return result;
            }
            else
            {
                return null;
            }
        }
    }

    public class TextHelper
    {
        static TextHelper instance;

        /// <summary>
        /// Entries are keyed by the int of each enum value, and a later LoadAllText replaces the
        /// entries for the same values.
        /// </summary>
        Dictionary<int, TextFile> allCfgMapping = new Dictionary<int, TextFile>();
        private TextHelper()
        {

        }
        /// <summary>
        /// 使用TextHelper.Instance访问这个类
        /// </summary>
        public static TextHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TextHelper();
                }

                return instance;
            }
        }

        static Debuger logger = DebugerHelper.GetLogger("TextHelper");
        /// <summary>
        /// 加载所有的文本内容，到内存中
        /// </summary>
        public void LoadAllText(string path,Type enumType)
        {
            Array values = Enum.GetValues(enumType);
            for (int i = 0; i < values.Length; i++)
            {
                // Each value V loads path/V/V, e.g. path "Text" and value Socket give
                // "Text/Socket/Socket". A missing asset makes textAsset null, and the next line
                // then throws.
                TextAsset textAsset = Resources.Load(path+"/" +values.GetValue(i).ToString()+"/" + values.GetValue(i).ToString())as TextAsset;

                string modeCon = textAsset.text;

                // Splits on '\n' only; a trailing '\r' is removed by Trim. Blank lines, such as
                // the one after a trailing newline, are skipped.
                string[] modeLines = modeCon.Split('\n');



                TextFile newTextFile = new TextFile();
                for (int j = 0; j < modeLines.Length; j++)
                {
                    if (modeLines[j].Trim().Length == 0)
                    {
                        continue;
                    }
                    // The key is the text before the first '=' and the value is the rest,
                    // e.g. "a=b=c" gives key "a", value "b=c".
                    string[] modedata = modeLines[j].Split(new char[] { '=' }, 2);
                    // A line without '=' logs and returns from the whole method. This file is not
                    // stored and later enum values are not loaded, while earlier ones stay.
                    if (modedata.Length < 2)
                    {
                        Debuger.Error("内容格式有误{0}",modeLines[j]);
                        return;
                    }
                    // If a key repeats, the last value is kept.
                    newTextFile.ContentMap[modedata[0].Trim()] = modedata[1].Trim();
                }
                // The unboxing cast works only for enums whose underlying type is int; others
                // throw InvalidCastException.
                allCfgMapping[(int)values.GetValue(i)] = newTextFile;

            }
        }
        /// <summary>
        /// 根据配置文件类型获取对应的TextFile
        /// </summary>
        /// <param name="notice"></param>
        /// <returns></returns>
        public TextFile GetTextFile(int notice)
        {
            TextFile result;
            if (allCfgMapping.TryGetValue(notice, out result))
            {
                return result;
            }
            else
            {
                return null;
            }
        }
    }
}
