using UnityEngine;

/// <summary>
/// 程序集的名字，
/// </summary>
public static class  AssemblyName 
{       
    /// <summary>
    /// 存储业务逻辑BLL的程序集的名字
    /// </summary>
    public static string BLL = "BLL";

    /// <summary>
    /// 存储ChangeLabelController的AB包的名字
    /// </summary>
    public static string AddPrefabs = "AddPrefabs";
}
