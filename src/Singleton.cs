/*
 * Provides lazy single-instance access for MonoBehaviour subclasses, plus an attribute that
 * requests creation from a prefab. SingletonMono<T>.Get checks three routes in order: instantiate
 * Resources/Singleton/<type name> when the attribute is set to true, then take an existing
 * component found in the scene, then add the component to a new empty GameObject.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 全局对象抽象类
/// 1.自动创建[AutoSingletonMono]属性的类或子类对象
/// 2.如果上面条件不满足，取结点树一个对象附加上去
/// 3.如果上面条件不满足，创建一个新的全局对象
/// </summary>
public class AutoSingletonMono : Attribute
{
    /// <summary>
    /// When this is false, the attribute has no effect and lookup falls through to the scene
    /// search.
    /// </summary>
    public bool bAutoCreate;
    public AutoSingletonMono(bool bCreate)
    {
        bAutoCreate = bCreate;
    }
}

public abstract partial class SingletonMono<T> : MonoBehaviour where T: SingletonMono<T>
{
    /// <summary>
    /// Each closed generic type has its own static field, so every T keeps a separate instance.
    /// </summary>
    private  static T _instance = null;

    public static T Get()
    {
        SingletonInstance();

        return _instance;
    }

    private static void SingletonInstance()
    {
        if (_instance == null)
        {
            /*检查标签的对象自动创建脚本*/
            AutoSingletonMono attr = typeof(T).GetCustomAttribute(typeof(AutoSingletonMono)) as AutoSingletonMono;
            if (attr != null && attr.bAutoCreate)
            {
                // The prefab path is built from the type's short name, so a type named AudioHub
                // loads "Singleton/AudioHub".
                UnityEngine.Object obj = Resources.Load("Singleton/" + typeof(T).Name);
                if (obj == null)
                {
                    Debug.LogError("资源为空：" + typeof(T).Name);
                }

                GameObject go = GameObject.Instantiate(obj) as GameObject;
                go.AddComponent<T>();
                return;
            }

            /*尝试挂靠游戏结点树上的对象*/
            T t = GameObject.FindObjectOfType<T>();
            if (t != null)
            {
                _instance = t;
                return;
            }
            /*最后创建一个新对象*/
            GameObject go2 = new GameObject();
            go2.AddComponent<T>();
        }
    }
}

/// <summary>
/// Plain singleton: Instance is made with new T() on first use and kept. NewbieGuideSingletion
/// already does exactly this, so Singleton joins it.
/// </summary>
public abstract class Singleton<T> : NewbieGuideSingletion<T> where T : new()
{
}
