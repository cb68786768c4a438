/*
 * Builds the loading UI from the UI/Common/LoadingUI prefab in ConfigUI and finds its TextLoading
 * label. LoadingController shows or hides it with Show and sets its dots with ShowLoadingText.
 * NotificationList returns an empty array, and the handler does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC;
using GameCore;
/// <summary>
/// 加载视图
/// </summary>
public class LoadingView : GameView
{
    /// <summary>
    /// 加载提示文本
    /// </summary>
    public Text textLoading;
    private string[] loadingT = new string[] { "Loading.", "Loading..", "Loading..." };
    /// <summary>
    /// 进度条图片
    /// </summary>
    public Image imageProgress;
    private Button btnShow;
    private Button btnGoScene;

    /// <summary>
    /// 视图显示前预处理
    /// </summary>
    protected override void ConfigUI()
    {
        this.AddPrefab("UI/Common/LoadingUI", false, false);
        textLoading = GetComponent<Text>("TextLoading");
    }
    public override void OnShow()
    {
        base.OnShow();
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="show">界面显示</param>
    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void ShowLoadingText(int textCount)
    {
        // textCount must be 0, 1 or 2 to index loadingT. Any other value throws
        // IndexOutOfRangeException.
        textLoading.text = loadingT[textCount];
    }
    /// <summary>
    /// 显示进度条
    /// </summary>
    /// <param name="progress">界面显示</param>
    public void ShowProgress(float progress)
    {

    }

    public override int[] NotificationList
    {
        get
        {
            return new int[]
            {
            };
        }
    }

    public override void NotificationHandler(Notification notice)
    {
    }
}
