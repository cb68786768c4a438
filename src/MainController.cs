/*
 * On start, resolves the ChangeLabelController type by name through TypeController and adds it to
 * the "UI Root" object.
 */
using System;
using UnityEngine;

public class MainController : MonoBehaviour
{
    void Start()
    {
        GameObject canvas = GameObject.Find("UI Root");
        //添加位于DLL文件中的脚本
        Type type = TypeController.AquireType(AssemblyName.AddPrefabs, "ChangeLabelController");
        canvas.AddComponent(type);

    }
}
