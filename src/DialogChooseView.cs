using UnityEngine;

/// <summary>
/// 二选界面
/// </summary>
public class DialogChooseView : DialogView
{

    private GameObject Material;//没用的
    #region UI表现

    #region override ConfigUI
    /// <summary>
    /// 配置UI
    /// </summary>
    protected override void ConfigUI()
    {
        this.AddPrefab("UI/Common/DialogChoose", true, false);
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
    /// <param name="material">要烘焙的材料</param>
    /// <param name="isClosed">是否显示已经制作过一键完成</param>
    public void InitDialog(string title, string labeltext, string yesName, GameObject material = null, bool isClosed = false)
    {
       
    }
    #endregion
}
