/*
 * Runs inside the Loading scene. Start stops all sound and begins loading the scene named by
 * LoadingController.LoadName asynchronously. Update cycles a dot animation and fills the progress
 * image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameCore;
/// <summary>
/// 加载场景管理类
/// </summary>
public class LoadingSceneMgr : MonoBehaviour
{
    /// <summary>
    /// 进度条Image
    /// </summary>
    public Image imageProgress;

    /// <summary>
    /// 进度Text
    /// </summary>
    public Text textProgress;

    private string[] loadingT = new string[] { "Loading.", "Loading..", "Loading..." };
    private int textCount = 0;
    private float textTimer = 0;
    AsyncOperation async;
    bool isAsync = false;

    /// <summary>
    /// 进度
    /// </summary>
    private float progress;

    #region 系统函数

    /// <summary>
    /// 游戏对象第一次被激活
    /// </summary>
    private void Awake()
    {
    }

    void Start()
    {
        SingletonMono<AudioController>.Instance.SoundAllStop();
        StartCoroutine(LoadScene());
    }

    /// <summary>
    /// Unity3D内部的Update方法。
    /// </summary>
    void Update ()
    {
        textTimer += Time.deltaTime;
        // Cycles through the three texts every 0.1 seconds, wrapping with modulo 3, so the index
        // goes 0, 1, 2, 0 and so on.
        if (textTimer >= 0.1f) {
            textTimer = 0;
            textProgress.text = loadingT[textCount];
            textCount = (textCount + 1) % 3;
        }
        if (isAsync) {
            // progress only ever grows. Once the operation reports 0.9 or more, progress jumps to
            // 1 and the cleanup runs; async.progress cannot exceed 1 after that, so this block
            // runs only once.
            if (async.progress > progress) {
                if (async.progress >= 0.9f) {
                    UIManager.Instance.RemoveAllView();
                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                    progress = 1;
                } else {
                    progress = async.progress;
                }
            }
            imageProgress.fillAmount = progress;
        }
    }
    #endregion
    #region 业务方法

    /// <summary>
    /// 场景异步加载携程
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.0f);
        // isAsync is set before async is assigned, but with no yield in between, so Update never
        // sees the flag set while the operation is still null.
        isAsync = true;
        async = SceneManager.LoadSceneAsync(GameController<LoadingController>.Instance.LoadName);
        //加载界面
        yield return async;
    }
    #endregion
}
