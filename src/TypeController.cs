/*
 * Resolves a type from its name: in native development mode it searches the running
 * "Assembly-CSharp" assembly, otherwise it asks LoadAssetBundle for the assembly loaded from the
 * bundle named by assemblyName. Either path returns null when nothing matches.
 */
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 用于判断Type应该如何获取
/// </summary>
public class TypeController:UpdateCfg
{
    /// <summary>
    /// 通过Type获取程序集,如果是从AB包里获取则assemblyName是从AB包里获取的程序集的名字,比如AB包名字为ProjectDLL，存储在AB包里的程序集名字是MeltaVex
    /// 如果是直接从当前程序中获取，则typeName为程序所在类的名字
    /// </summary>
    /// <param name="assemblyName"></param>
    /// <param name="typeName"></param>
    /// <returns></returns>
    public static Type AquireType(string assemblyName, string typeName)
    {
        Type resultType = null;
        if (native && !AnalogMobileEnvironment)//native原生开发环境
        {
            Assembly assembly = GetAssemblyByName("Assembly-CSharp");//从当前程序集获取程序所在的类
            if(assembly != null)
            {
                resultType = assembly.GetType(typeName);//获取类所在的Type
            }
        }
        else 
        {
            resultType = LoadAssetBundle.GetType(assemblyName, typeName);
        }
        return resultType;
    }

    public static Assembly GetAssemblyByName(string name)
    {
        Assembly assembly = null;
        // AppDomain.CurrentDomain.GetAssemblies()获取当前应用程序域中加载的所有程序集
        Assembly[] assemblys = AppDomain.CurrentDomain.GetAssemblies();
        foreach(var ass in assemblys)
        {
            // Compares the simple assembly name and takes the first match in the array.
            if(ass.GetName().Name == name)
            {
                assembly = ass;
                break;
            }
        }
        return assembly;
    }
}
