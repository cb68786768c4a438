/*
 * Static, name-keyed cache of loaded Unity objects shared by all callers. AddGameObj keys by the
 * object's own name, so a later object with the same name replaces the earlier one. RemoveGameObj
 * and UnLoad set values to null but keep the keys, so ContainsKey stays true and callers must also
 * check the value for null.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class BufferPool : MonoBehaviour
{

    private static Dictionary<string, UnityEngine.Object> bufferObj = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// 缓存资源
    /// 加载M1M2版MainScene的时候,M3版不需要又要重头加载一遍
    /// 所以MainScene退出时不要把资源全部清空
    /// </summary>
    /// <param name="obj"></param>
    public static void AddGameObj(UnityEngine.Object obj)
    {
        if (obj != null)
        {
            bufferObj[obj.name] = obj;
        }
    }

    public static T GetGameObjByType<T>(string name) where T : UnityEngine.Object
    {
        T obj = null;
        if (ContainsKey(name))
        {
            // The as cast yields null when the cached object is not a T.
            obj = (bufferObj[name] as T);
        }
        return obj;
    }

    public static UnityEngine.Object GetGameObj(string name)
    {
        UnityEngine.Object obj = null;
        if (ContainsKey(name))
        {
            obj = bufferObj[name];
        }
        return obj;
    }
    /// <summary>
    /// 删除资源
    /// 加载M1M2版MainScene的时候,M3版不需要又要重头加载一遍
    /// 所以MainScene退出时不要把资源全部清空
    /// </summary>
    /// <param name="obj"></param>
    public static void RemoveGameObj(UnityEngine.Object obj)
    {
        if (obj != null)
            bufferObj[obj.name] = null;
    }

    public static bool ContainsKey(string name)
    {
        return bufferObj.ContainsKey(name);
    }

    /// <summary>
    /// 销毁其他关卡用的到资源
    /// </summary>
    public static void UnLoad()
    {
        // Iterates a copy of the keys because the loop assigns into the dictionary.
        foreach (string _Key in new List<string>(bufferObj.Keys))
        {
            Destroy(bufferObj[_Key]);
            bufferObj[_Key] = null;
        }
    }
}
