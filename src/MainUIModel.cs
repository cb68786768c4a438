/*
 * Holds the main UI's shared state: the chosen level and its config, the player record and the
 * config tables. InitData resets the player to defaults before HttpsController pulls the real
 * data. GetARSoucesChapter derives the chapter and its star total from hadUnlockLevel.
 */
using UnityEngine;
using GameCore;

public class MainUIModel : GameModel<MainUIModel>
{
    static Debuger logger = DebugerHelper.GetLogger("MainModel");
    static TextFile textFile = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);
    public int chooseLevel;//玩家选择的关卡数

    public LevelCfg chooseLevelCfg;


    public PlayerInfo playerInfo = new PlayerInfo();

    //配置加载

    protected override void LoadAllConfig()
    {
        this.LoadConfig<LevelCfg>("Configs/Game/LevelConfigs/LevelCfg");
        this.LoadConfig<PropCfg>("Configs/Game/LevelConfigs/PropCfg");
        this.LoadConfig<LanguageCfg>("Configs/Game/LevelConfigs/LanguageCfg");
        this.LoadConfig<GuideCfg>("Configs/Game/GuideConfig/NewbieMainCfg");
        this.LoadConfig<MusicCfg>("Configs/Game/MusicConfig/MusicCfg");
    }

    //注册处理网络返回消息

    protected override void RegisterProtoHandler()
    {

    }

    #region 数据装填
    public void ClearDataInit()
    {
        playerInfo.mMorale = 0;
        playerInfo.mGold = 0;
        // The defaults open level 1, unlock levels up to 5, and create 30 level slots with no
        // stars.
        playerInfo.hadOpenLevel = 1;
        playerInfo.currentLevel = 1;
        playerInfo.hadUnlockLevel = 5;
        
        playerInfo.starsNumList.Clear();
        for (int i = 0; i < 30; i++)
        {
            playerInfo.starsNumList.Add(0);
        }
    }

    /// <summary>
    /// 处理数据
    /// </summary>
    public void InitData()
    {
        ClearDataInit();
        //：拉取数据 (查询玩家接口、配置文件接口)
        SingletonMono<HttpsController>.Instance.PullData();
    }


    /// <summary>
    /// 获得当前这组关卡的地球扫描次数 ：　　
    /// 注意 
    /// 1.地球state -1
    /// 2.判断能不能扫描繁星界面
    /// </summary>
    public void GetARSoucesChapter()
    {
        playerInfo.currentChpaterARSourceNum = 0;
        // Integer division ties the chapter to the unlock limit. hadUnlockLevel 10 gives chapter
        // 2, which sums starsNumList indexes 5 to 9, and hadUnlockLevel 5 gives chapter 1 with
        // indexes 0 to 4.
        playerInfo.chapter = (playerInfo.hadUnlockLevel / 5);
        
        int startLevel = (playerInfo.chapter - 1) * 5;
        int endLevel = (playerInfo.chapter) * 5;
        for (int i = startLevel; i < endLevel; i++)
        {
            playerInfo.currentChpaterARSourceNum += playerInfo.starsNumList[i];
        }
    }

    #endregion

    public PlayerInfo PlayerInfo
    {
        get
        {
            return playerInfo;
        }
        set
        {
            playerInfo = value;
        }
    }
}
