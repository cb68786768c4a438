/*
 * Runs the main UI scene: it creates panels on demand, reacts to data loading and exchanges level
 * messages with the platform. Panels are created lazily on first use, kept in fields and shown at
 * their own layer numbers. Data moves in a cycle. InitData either pulls fresh player data through
 * MainUIModel or, after a level ends, parses the stored end message and pushes rewards and level
 * flags to HttpsController. ExcuteDataDone then sums the chapter's stars, may jump to the AR
 * scene, and rebuilds the menu. Receive_EndLevel records a level's outcome and starts that cycle.
 */
using UnityEngine;
using GameCore;
using System.Collections.Generic;
using Notifications;
using MVC;

public class MainUIController : GameController<MainUIController>
{
    static TextFile textFile = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);

    /// <summary>
    /// MainUISceneMgr.Start reads this, runs its first-entry setup when it is true, and then clears
    /// it.
    /// </summary>
    public bool isUnitySceneToMainUIScene = false;//：是否第一次从Unity场景跳转到展示UI场景


    TipUIView tipUIView;
    WaittingUIView waittingUIView;
    LevelPrepareUIView levelPrepareUIView;
    MainUIView mainMenu;
    GuideUIView guideUIView;

    /// <summary>
    /// Guards ExcuteDataDone so GuideController.CheckNewbie runs only once for this controller.
    /// </summary>
    public bool hadCheckNewbie = false;//是否已经做过新手检查


    /// <summary>
    /// Holds either the platform's message or one built for a level the player quit, as key=value
    /// pairs joined by commas.
    /// </summary>
    string reciveEndLevelMsg;//过关后传回消息
    /// <summary>
    /// Tells InitData to push the stored message instead of pulling fresh data; it is cleared once
    /// the message is consumed.
    /// </summary>
    bool isReciveEndLevelMsg = false;//是否接受了关卡结束消息
    string receiveEndLevelStars;
    int receiveEndLevelHadOpenLevel;
    int receiveEndLevelHadUnlockLevel;
    int receiceEndLevelCurrentLevel;
    /// <summary>
    /// True when the level was quit, which sends PushLastEndLevelData to its zero-flag branch.
    /// </summary>
    bool notPassLevel = false;

    int receiveRewardItemCurrentLevel;
    /// <summary>
    /// Keyed by the reward names parsed from the message and never cleared here, so a key missing
    /// from a later message keeps its earlier count.
    /// </summary>
    Dictionary<EReceiveRewardItem, int> receiveRewardItem = new Dictionary<EReceiveRewardItem, int>();

    #region 加载界面
    public void CreateLoadingUI()
    {
    }
    #endregion

    #region 主菜单相关
    /// <summary>
    /// 创建菜单
    /// </summary>
    public void CreatMenuUI()
    {
        if (mainMenu == null)
        {
            mainMenu = new MainUIView();
            MVCFacade.Instance.RegisterView(mainMenu);
        }

        // Show runs on every call, not only when the view is created, so calling this again
        // reshows the existing menu.
        mainMenu.Show(false, false, 2);
    }

    /// <summary>
    /// 初始化菜单UI
    /// </summary>
    public void InitManuUI()
    {
        CreatMenuUI();

        mainMenu.InitUI();
    }
    #endregion

    #region 关卡出征前
    //：出征前准备界面
    public void ShowLevelPrepareUIView(bool show = true)
    {
        if (levelPrepareUIView == null)
        {
            levelPrepareUIView = new LevelPrepareUIView();
            MVCFacade.Instance.RegisterView(levelPrepareUIView);
        }
        // With show false the view is still shown and then hidden at once, which also creates and
        // registers it if needed.
        levelPrepareUIView.Show(false, false, 11);
        
        if (show == true)
        {
            SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.Guide, EAudioClipID.Pop);
        }
        else
        {
            levelPrepareUIView.Hide(false, false);
        }
    }
    #endregion

    #region 提示cell
    /// <summary>
    /// tip消息提示: show=true,直接最新显示，状态为show，默认不隐藏其他界面 如果显示：data无，则没网
    /// </summary>
    public void ShowTipUIView(EShowTipType eShowTipType = EShowTipType.Default, bool show = true, string text = null, bool removeOhtersCanvas = false, bool showOK = true)
    {
        if (tipUIView == null)
        {
            tipUIView = new TipUIView();
            MVCFacade.Instance.RegisterView(tipUIView);
        }
        // The view is first shown at layer 10, then shown again at 16 with removeOhtersCanvas when
        // show is true; with show false it ends hidden.
        tipUIView.Show(false, false, 10);
        if (show)
        {
            Debug.Log("tipUIViewShow");
            tipUIView.Show(false, removeOhtersCanvas, 16);
            tipUIView.ShowTip(eShowTipType, text, showOK);
        }
        else
        {
            Debug.Log("tipUIViewHide");
            tipUIView.Hide(false, false);
        }
    }

    public TipUIView TipUIView
    {
        get
        {
            return tipUIView;
        }
    }
    #endregion

    #region 等待界面
    /// <summary>
    /// 显示等待界面：show=true，状态为show，默认不隐藏其他界面
    /// </summary>
    public void ShowWaittingUI(bool show = true)
    {
        if (waittingUIView == null)
        {
            waittingUIView = new WaittingUIView();
        }
        if (show)
        {
            Debug.Log("ShowWaittingUI");
            waittingUIView.Show(false, false, 15);
        }
        else
        {
            Debug.Log("HideWaittingUI");
            waittingUIView.Hide(false, false);
        }
    }

    public LevelPrepareUIView LevelPrepareUIView
    {
        get
        {
            return levelPrepareUIView;
        }
    }



    public MainUIView MainMenu
    {
        get
        {
            return mainMenu;
        }
    }
    #endregion

    #region 引导UI
    public GuideUIView GuideUIView
    {
        get
        {
            return guideUIView;
        }
        set
        {
            guideUIView = value;
        }
    }


    public void ShowGuideUIView()
    {
        Debug.Log("ShowGuideUIView");
        if (guideUIView == null)
        {
            guideUIView = new GuideUIView();
        }
        guideUIView.Show(false, false, 12);
    }
    #endregion
    #region 接受配置数据处理
    /// <summary>
    /// 处理配置数据
    /// </summary>
    public void InitData()
    {
        if (isReciveEndLevelMsg)
        {
            UnityEngine.Debug.Log("InitData-isReciveEndLevelMsg");
            // PushLastEndLevelData also clears the flag at its start, so each stored message is
            // pushed once.
            PushLastEndLevelData();
            isReciveEndLevelMsg = false;
        }
        else
        {
            // Inside the model, ClearDataInit resets the player to defaults before the pull fills
            // them in.
            GameModel<MainUIModel>.Instance.InitData();
        }
    }

    /// <summary>
    /// 配置数据处理完毕处理
    /// </summary>
    public void ExcuteDataDone()
    {
        // This must run before CheckAutoAR, which reads the chapter and star total computed here.
        GameModel<MainUIModel>.Instance.GetARSoucesChapter();

        GameController<MainUIController>.Instance.CheckAutoAR();
        InitManuUI();
        //新手初始化
        if (!hadCheckNewbie)
        {
            hadCheckNewbie = true;
            SingletonMono<GuideController>.Instance.CheckNewbie();
        }
    }



    /// <summary>
    /// 检查自动开启AR
    /// </summary>
    public void CheckAutoAR()
    {
        // The star total covers the five levels of the current chapter.
        if (GameModel<MainUIModel>.Instance.playerInfo.currentChpaterARSourceNum > 12)
        {
            

            //引导关不自动开AR
            if (GameModel<MainUIModel>.Instance.playerInfo.hadOpenLevel == 30)
            {
                // Reaching hadOpenLevel 30 sets the cache flag, and while the flag reads 1 this
                // method returns before the jump. LevelEntity reads the same key to decide whether
                // to show its AR button.
                LocalCacheHelper.AddCache("AutoAR30Level", 1);
            }

            if (LocalCacheHelper.GetCacheToInt("AutoAR30Level") == 1)
            {
                return;
            }
            GoARScene(GameModel<MainUIModel>.Instance.playerInfo.chapter);
            // Pushes the star list with fixed arguments and no reward items.
            SingletonMono<HttpsController>.Instance.PushData(GameModel<MainUIModel>.Instance.playerInfo.starsNumList, 0, 1, 5,null);
        }
    }


    #endregion


    #region 章节选择                    
    public void GoARScene(int state)
    {
        // The state must be stored before the load, because the AREarth scene takes it from
        // AREarthModel.
        GameModel<AREarthModel>.Instance.currentState = state;
        GameController<LoadingController>.Instance.Show();
        GameController<LoadingController>.Instance.LoadAsyncScene("AREarth");
    }
    #endregion


    #region 与平台交互
    /// <summary>
    /// 跳转到当前选择的关卡
    /// </summary>
    public void Send_GoToLevel(string level)
    {
        SingletonMono<PlatformHelper>.Instance.Send_GoToLevel(level);
    }

    /// <summary>
    /// 接收从关卡消息：
    /// 1.玩家把关卡打完的消息反馈
    /// 2.玩家在地球界面解锁
    /// </summary>
    public void Receive_EndLevel(string msg)
    {
        //：反馈给后端数据
        isReciveEndLevelMsg = true;
        //msg为空或者null： 玩家在关卡中途退出，构造消息，目的是记录以免下次继续在服务器被阻挡开启关卡
        //逻辑和完成关卡操作区分开
        if (string.IsNullOrEmpty(msg)) {
            // A quit level is marked here so that PushLastEndLevelData sends no level change for
            // it.
            notPassLevel = true;
            // For a quit level the message repeats the level's current stars, sets every reward to
            // 0 and charges the morale cost, for example stars=2,currentLevel=4,...,mMorale=-2 for
            // phy 2. chooseLevel must be at least 1 to index the list.
            reciveEndLevelMsg = string.Concat("stars=", GameModel<MainUIModel>.Instance.playerInfo.starsNumList[GameModel<MainUIModel>.Instance.chooseLevel - 1],
                ",currentLevel=", GameModel<MainUIModel>.Instance.chooseLevel, ",gold=0,mPowerBun=0,mPowerStone=0,mPowerMedic=0,mPlayFlower=0",
                ",mPlayAlbum=0,mPowerBall=0,mPlaySong=0,mPowerBottle=0,mPowerCrystal=0,mMorale=-", 
                GameModel<MainUIModel>.Instance.chooseLevelCfg.phy);
        }
        //玩家成功通关执行的逻辑
        else if (!string.IsNullOrEmpty(msg)) {
            notPassLevel = false;
            reciveEndLevelMsg = msg;

            //如果是引导状态已存储为引导完成或者已引导AR部分，执行下面缓存。
            if (PlayerPrefs.GetString(SingletonMono<GuideController>.Instance.CATCH_GUIDE_AR_KEY) != SingletonMono<GuideController>.Instance.CATCH_GUIDE_PASS) {
                // On a pass the AR guide cache moves to the can-guide value, unless it already
                // holds the pass value.
                PlayerPrefs.SetString(SingletonMono<GuideController>.Instance.CATCH_GUIDE_AR_KEY, SingletonMono<GuideController>.Instance.CATCH_GUIDE_AR_CANGUIDE);
            }
        }
     
        UnityEngine.Debug.Log("Receive_EndLevel_InitData:" + reciveEndLevelMsg);
        // isReciveEndLevelMsg is already true at this point, so InitData takes the push path
        // rather than a fresh pull.
        GameController<MainUIController>.Instance.InitData();
        // Called with false, this creates the prepare view if needed and leaves it hidden.
        ShowLevelPrepareUIView(false);
    }

    public void PushLastEndLevelData()
    {
        // The push sends the star list, the level change, the two flags and the reward counts. The
        // level change is the message's currentLevel minus the player's currentLevel, so 4 against
        // 3 sends 1.
        isReciveEndLevelMsg = false;
        // With no message there is nothing to push, and the flags and dictionary are left
        // untouched.
        if (reciveEndLevelMsg == string.Empty || reciveEndLevelMsg == null) {
            return;
        }
        //：解析奖励
        string[] infos = reciveEndLevelMsg.Split(',');
        foreach (var info in infos)
        {
            // Each piece needs a key and a value. A key other than currentLevel must name an
            // EReceiveRewardItem member or Enum.Parse throws, and a value that is not a number
            // makes int.Parse throw.
            string[] infoDetail = info.Split('=');//currentLevel=3

            //对关卡数赋值
            if (infoDetail[0] == "currentLevel") {
                receiveRewardItemCurrentLevel = int.Parse(infoDetail[1]);
            }
            else {
                //key value对应的是奖励名字和奖励数量
                receiveRewardItem[(EReceiveRewardItem)System.Enum.Parse(typeof(EReceiveRewardItem), infoDetail[0])] = int.Parse(infoDetail[1]);
            }
            
        }
        //：存储、更改数据
        receiveEndLevelStars = string.Empty;
        for (int i = 0; i < GameModel<MainUIModel>.Instance.playerInfo.starsNumList.Count; i++)
        {
            //本地玩家的星星数量部分赋值操作
            if (GameModel<MainUIModel>.Instance.chooseLevel - 1 == i) {
                // Only the chosen level's entry changes. The stars key must be present, from this
                // message or an earlier one, or the dictionary lookup throws.
                GameModel<MainUIModel>.Instance.playerInfo.starsNumList[i] = receiveRewardItem[EReceiveRewardItem.stars];
            }
        }

        //根据情况赋值等级信息
        //如果打到界面某组的最后一关，即第5、10、15，20，25，30关卡后，玩家又进入AR界面，闯过震动波，会播放满等级动画，从而执行上述逻辑，执行下面赋值
        if (GameModel<MainUIModel>.Instance.chooseLevel % 5 != 0 && GameModel<MainUIModel>.Instance.playerInfo.hadUnlockLevel != GameModel<MainUIModel>.Instance.chooseLevel
            && GameModel<MainUIModel>.Instance.playerInfo.hadOpenLevel == GameModel<MainUIModel>.Instance.chooseLevel && !notPassLevel) {
            // This branch flags the next level as open only when the passed level is not a
            // multiple of five, is the current open level and is not the unlock limit. For
            // example, chooseLevel 3, hadOpenLevel 3 and hadUnlockLevel 5 give 1 and 0.
            receiveEndLevelHadOpenLevel = 1;
            receiveEndLevelHadUnlockLevel = 0;
        }
        //如果中途退出，注意退出和成功结束后代码的执行有错开一帧问题，
        //就算赋值为0，由于每帧都会调用此类代码，最后长连接代码执行的是正确的掉落后的数据
        //如果不是玩家自动开UI界面，因为没有数据，这边直接赋值为0，不影响最终长连接数据掉落。
        else if (GameModel<MainUIModel>.Instance.playerInfo.hadOpenLevel != GameModel<MainUIModel>.Instance.chooseLevel) {
            // A replayed earlier level sends no level change, for example chooseLevel 2 with
            // hadOpenLevel 4.
            receiveEndLevelHadOpenLevel = 0; 
            receiveEndLevelHadUnlockLevel = 0;
        }
        //区分关卡+解锁这些条件后再执行，执行的逻辑是再次地图界面完成操作后出现等级满状态，玩家自己额外点击未解锁的部分造成的影响
        else if (GameModel<MainUIModel>.Instance.chooseLevel % 5 == 0 && GameModel<MainUIModel>.Instance.playerInfo.hadOpenLevel == GameModel<MainUIModel>.Instance.chooseLevel &&
            GameModel<MainUIModel>.Instance.playerInfo.hadUnlockLevel == GameModel<MainUIModel>.Instance.chooseLevel) {
            // This covers a multiple-of-five level that is both the open level and the unlock
            // limit, such as level 10 with both values at 10.
            receiveEndLevelHadOpenLevel = 0;
            receiveEndLevelHadUnlockLevel = 0;
        }
        //如果玩家中途退出后，将值赋值为0，长连接再次执行此操作，将不向下处理，同时每帧调用的操作因为没有角色变化也不会执行前三句
        else if (notPassLevel) {
            // When none of the four branches match, both flags keep the values left by the
            // previous call. For example, a passed level 5 with hadOpenLevel 5 and hadUnlockLevel
            // 10 matches none of them.
            receiveEndLevelHadOpenLevel = 0;
            receiveEndLevelHadUnlockLevel = 0;
        }

        //：奖励加到玩家身上 - » 长连接-new
        SingletonMono<HttpsController>.Instance.PushData(GameModel<MainUIModel>.Instance.playerInfo.starsNumList,
                receiveRewardItemCurrentLevel - GameModel<MainUIModel>.Instance.playerInfo.currentLevel,
                 receiveEndLevelHadOpenLevel, receiveEndLevelHadUnlockLevel, receiveRewardItem);
    }


    #endregion
}
