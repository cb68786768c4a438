/*
 * Base class for dialog views. It reports the DIALOG view type and subscribes to no notifications.
 * Subclasses use its helpers: InitDialog shows the dialog, OnCloseClick hides it, and CheckPicName
 * maps a button label to a picture name.
 */
using GameCore;
using MVC;
using UnityEngine;
using UnityEngine.UI;

public class DialogView : GameView
{
    #region 事件列表
    public override int[] NotificationList
    {
        // Returns null, not an empty array.
        get { return null; }
    }
    #endregion

    #region 事件处理
    public override void NotificationHandler(Notification notice)
    {
        switch (notice.Name)
        {
        }
    }
    #endregion

    #region UI表现

    #region override ConfigUI
    /// <summary>
    /// 配置UI
    /// </summary>
    protected override void ConfigUI()
    {
       
    }
    #endregion

    public override ViewType Type
    {
        get
        {
            return ViewType.DIALOG;
        }
    }
    #region OnCloseClick
    protected void OnCloseClick(GameObject go)
    {
        Hide(false, false);
    }
    #endregion

    #region CheckPictureName
    /// <summary>
    /// An empty string gives an empty string, and the two known labels give their picture names.
    /// Any other label, including null, gives null.
    /// </summary>
    protected string CheckPicName(string name)
    {
        if (name == string.Empty)
        {
            return string.Empty;
        }
        if (name=="确定") 
        {
            return "queding1";
        }
        else if (name == "知道了")
        {
            return "zhidao";
        }
        return null;
        
    }

    #endregion

    #region InitDialog
    protected void InitDialog(string title, string text)
    {
        
        Show(false, true, 10);
    }
    #endregion

    #endregion
}
