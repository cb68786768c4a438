/*
 * Handles scene changes through a Loading scene in between. LoadAsyncScene removes all views,
 * clears the ticker, frees unused assets, stores the target in loadName and loads the Loading
 * scene synchronously. In that scene, LoadingSceneMgr reads LoadName and loads the target
 * asynchronously. Show creates the LoadingView on first use.
 */
using UnityEngine;
using UnityEngine.UI;
using MVC;
using GameCore;
using UnityEngine.SceneManagement;
/// <summary>
/// 加载场景控制类
/// </summary>
public class LoadingController : GameController<LoadingController>
{
    /// <summary>
    /// 加载目标场景名
    /// </summary>
    private string loadName;
    public string LoadName
    {
        get
        {
            return loadName;
        }

        set
        {
            loadName = value;
        }
    }

    /// <summary>
    /// 加载提示文本
    /// </summary>
    private string tips;
    public string Tips
    {
        get
        {
            return tips;
        }
    }

    /// <summary>
    /// 加载场景视图
    /// </summary>
    private LoadingView loadingView;

    /// <summary>
    /// 异步加载场景
    /// </summary>
    public void LoadAsyncScene(string nextScene)
    {
        UIManager.Instance.RemoveAllView();
        TimeHelper.Instance.ClearTicker();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // loadName must be set before LoadScene is called, because the Loading scene reads it as
        // soon as it starts.
        loadName = nextScene;
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// 显示/隐藏界面
    /// </summary>
    /// <param name="show"></param>
    public void Show(bool show = true)
    {
        if (loadingView == null) {
            loadingView = new LoadingView();
        }
        loadingView.Show(show);
    }
    public void ShowLoadingText(int textCount)
    {
        // Show must run first. Until then loadingView is null, and both this method and
        // ShowProgress throw NullReferenceException.
        loadingView.ShowLoadingText(textCount);
    }

    /// <summary>
    /// 显示加载进度
    /// </summary>
    public void ShowProgress(float progress)
    {
        loadingView.ShowProgress(progress);
    }
}
