/*
 * Prompt dialog. ConfigUI loads the prompt prefab and runs the base setup. It then collects the
 * child objects Material1 to Material6 into Materials. InitDialog passes the title and text to the
 * base dialog, which shows it.
 */
using System.Collections.Generic;
using GameCore;
using MVC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 层名：DialogLayer
/// </summary>
public class DialogPromptView : DialogView
{
    /// <summary>
    /// 原料对象
    /// </summary>
    private GameObject[] Materials = new GameObject[6];

    #region UI表现

    #region override ConfigUI
    /// <summary>
    /// 配置UI
    /// </summary>
    protected override void ConfigUI()
    {
        AddPrefab("UI/Common/DialogPrompt", true, true);
        base.ConfigUI();
        // The loop runs to the array's fixed length of six, so it looks up exactly six children.
        for (int i = 0; i < Materials.Length; i++)
        {
            // Index i looks up name i+1, so Materials[0] holds "Material1" and Materials[5] holds
            // "Material6".
            GameObject go = Find("Material" + (i+1));
            Materials[i] = go ;
        }
    }

    #endregion
    #endregion

    #region Init
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="title">标题</param>
    /// <param name="labeltext">文本</param>
    /// <param name="yesName">按钮文本</param>
    /// <param name="materials">原料对象</param>
    public void InitDialog(string title, string labeltext, string yesName, List<GameObject> materials = null)
    {
        // Only title and labeltext reach the base call. The base shows the dialog on layer value
        // 10.
        InitDialog(title, labeltext);
    }
    #endregion
}
