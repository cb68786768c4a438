/*
 * Boots the game. On Awake it prepares BehaviourHelper, registers the dispatch and socket
 * managers, initialises the MVC modules, and keeps itself and the UI root alive across scene
 * loads. It then hands off to LoadingController to reach the MainUI scene. Start sets the UI
 * language from the device language. Update and FixedUpdate pass each tick to BehaviourHelper so
 * the registered managers run every frame, and Update also frees unused assets and collects
 * garbage at most once per 30 real seconds.
 */
using System;
using GameCore;
using MVC;
using UnityEngine;

/// <summary>
/// 游戏场景启动单例
/// </summary>
public class GameApp : SingletonMono<GameApp>
{
    /// <summary>
    /// GC计时器
    /// </summary>
    private float mGCCollectTime;

    /// <summary>
    /// 运行时初始化
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Debug.Log("EvolveClient-2018-0623-1030");
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToLandscapeLeft = true;
        // Seeds the GC timer so that the first collection comes about 30 real seconds after start.
        mGCCollectTime = Time.realtimeSinceStartup;
        // Init has to run before the two RegisterBehaviour calls. The registered objects are then
        // driven by the Update and FixedUpdate forwards below.
        BehaviourHelper.Instance.Init();
        BehaviourHelper.Instance.RegisterBehaviour(new DispatchManager());
        BehaviourHelper.Instance.RegisterBehaviour(SocketManager.Instance);
        MVCFacade.Instance.InitModule();
        //设置该脚本在切换场景时不被销毁。
        DontDestroyOnLoad(this);
        //设置画布不被销毁
        DontDestroyOnLoad(GameView.GetUIRoot());
        // Loading is shown and the scene switch is requested last, once every service set up above
        // is ready.
        GameController<LoadingController>.Instance.Show(true);
        GameController<LoadingController>.Instance.LoadAsyncScene("MainUI");
    }

    void Start()
    {
        // 根据语言环境来 切换游戏语言
        switch (Application.systemLanguage)
        {
            // All three Chinese variants map to Chinese. Any other system language, English
            // included, ends up as English.
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified:
            case SystemLanguage.ChineseTraditional:
                Singleton<LanguageHelper>.Instance.CurrentLanguageType = LanguageType.Chinese;
                break;
            case SystemLanguage.English:
                Singleton<LanguageHelper>.Instance.CurrentLanguageType = LanguageType.English;
                break;
            default:
                Singleton<LanguageHelper>.Instance.CurrentLanguageType = LanguageType.English;
                break;
        }
    }

    /// <summary>
    /// Unity3D内部的Update方法。
    /// </summary>
    private void Update()
    {       
        BehaviourHelper.Instance.Update();
        // 30秒进行一次GC
        if (Time.realtimeSinceStartup - mGCCollectTime > 30) {
            // The timer uses realtimeSinceStartup, so Time.timeScale neither slows nor pauses the
            // interval. For example, with the timer stored at 10, a collection runs once real time
            // passes 40.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            mGCCollectTime = Time.realtimeSinceStartup;
        }
    }

	/// <summary>
	/// Unity3D The internal FixedUpdate method.
	/// </summary>
    private void FixedUpdate()
    {
        BehaviourHelper.Instance.FixedUpdate();
    }

}
