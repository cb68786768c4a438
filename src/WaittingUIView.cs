/*
 * Waiting-screen view. ConfigUI only loads the waiting prefab, the notification list is empty, and
 * OnShow defers to the base.
 */
using GameCore;
using MVC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 层名：WaittingLayer
/// </summary>
public class WaittingUIView : GameView
{
    #region 事件列表
    public override int[] NotificationList
    {
        // A new empty array is returned on each read, which differs from DialogView returning
        // null.
        get { return new int[] { }; }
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

    Button btnOK;
    Button btnGoScene;
    Text textTip;
    #region override ConfigUI
    /// <summary>
    /// 配置UI
    /// </summary>
    protected override void ConfigUI()
    {
        // Loaded with the same flag pair that GuideUIView passes to AddPrefab.
        AddPrefab("UI/Common/WaittingUI", true, false);
    }
    #endregion
    #endregion

    #region OnShow
    public override void OnShow()
    {
        base.OnShow();
    }
    #endregion
}
