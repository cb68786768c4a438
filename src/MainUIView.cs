/*
 * Builds and fills the main menu screen. ConfigUI loads the MainUI prefab, caches its widgets by
 * path and registers the back and AR-source buttons with MainUIController, which raises click
 * events as notifications. NotificationHandler handles only the events listed in NotificationList:
 * back plays a click sound and returns to the main platform screen, and the AR-source flush does
 * nothing. InitUI reads PlayerInfo from MainUIModel to set the morale and resource displays and
 * rebuilds the level buttons, so it needs ConfigUI to have filled the cached fields first.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;
using Notifications;

public class MainUIView : GameView
{
	/// <summary>
	/// Static, so it is fetched once when the class is first initialized and shared by every
	/// instance.
	/// </summary>
	static TextFile textFile = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);

    AnimationEventListener listener;
    AnimationEventListener listener2;
    Animator anim;

    bool show;
    bool showmask;

	Button btnBack;
	Button btnARSource;
	Image imageARSource;
    Slider sliderARSource;
    Text textARSourceNum;
    Text textMorale;
    Button buttonMorale;
    Transform transLevelParent;
    Text textARSourceTitle;

    int levelId;

    delegate void SystemDelegate();

    public override int[] NotificationList
    {
        get
        {
            return new int[]
            {
                (int)Notifications.EUIEventID.MainUI_OnBack,
                (int)Notifications.EUIEventID.MainUI_OnARSourceFlush,
            };
        }
    }

    public override void NotificationHandler(MVC.Notification notice)
    {
        switch ((EUIEventID)notice.Type)
        {
            case EUIEventID.MainUI_OnBack:
				SingletonMono<AudioController>.Instance.SoundPlay (EAudioType.UI, EAudioClipID.BtnClick, 1.0f);
				SingletonMono<PlatformHelper>.Instance.BackMain ();
                break;
            
            case EUIEventID.MainUI_OnARSourceFlush:
                break;
        }
    }
    #region UI操作 
    protected override void ConfigUI()
	{
		// The path lookups below all sit under "Parent/", so the prefab has to be added before
		// them.
		AddPrefab ("UI/MainUI/MainUI", false, false);

		btnBack = GetComponent<Button> ("Parent/ButtonBack");
		GameController<MainUIController>.Instance.AddUIEventListener (btnBack, EUIEventID.MainUI_OnBack);

		btnARSource = GetComponent<Button> ("Parent/ButtonARSource");
		GameController<MainUIController>.Instance.AddUIEventListener (btnARSource, EUIEventID.MainUI_OnARSource);

		imageARSource = GetComponent<Image>("Parent/ButtonARSource/ImageARSource");
        sliderARSource = GetComponent<Slider> ("Parent/ButtonARSource/SliderARSource");
        textARSourceNum = GetComponent<Text>("Parent/ButtonARSource/TextARSourceNum");

        textMorale = GetComponent<Text>("Parent/ButtonMorale/TextMorale");
        buttonMorale = GetComponent<Button>("Parent/ButtonMorale");

        transLevelParent = GetComponent<Transform>("Parent/ScrollView/Viewport/Content/SlideObject/GameObjectLevelParent");

        textARSourceTitle = GetComponent<Text>("Parent/ButtonARSource/TextARSourceTitle");
    }

    public override void OnShow()
    {
        
    }

    public void InitUI()
    {
        textMorale.text = Singleton<FunctionHelper>.Instance.GetNumToStringAbbreviations(GameModel<MainUIModel>.Instance.PlayerInfo.mMorale);

        // The resource count is shown out of a fixed 15, e.g. 6 gives the text "6/15" and a slider
        // value of 6/15f = 0.4; the float divisor keeps the division from truncating.
        textARSourceNum.text = GameModel<MainUIModel>.Instance.PlayerInfo.currentChpaterARSourceNum + "/15";
        sliderARSource.value = GameModel<MainUIModel>.Instance.PlayerInfo.currentChpaterARSourceNum /15f;

        // The sprite name is built from the chapter number, e.g. chapter 2 loads "icon_energy_02".
        imageARSource.sprite = ResHelper.LoadSprite("icon_energy_0" + GameModel<MainUIModel>.Instance.playerInfo.chapter);

        textARSourceTitle.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(104001);

        // Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay stable
        // during this loop and every old button is removed.
        for (int i = 0;i < transLevelParent.childCount;i++)
        {
            Destroy(transLevelParent.GetChild(i).gameObject);
        }

        // Tries level ids 10001 to 10030; ids with no LevelCfg are skipped, so the list may have
        // gaps. starsNumList is indexed by i - 1 for every configured id, so it must hold at least
        // as many entries as the highest configured i.
        for (int i = 1; i < 31; i++)
        {
            levelId = 10000 + i ;
            LevelCfg levelCfg;

            if (GameModel<MainUIModel>.Instance.GetConfig<LevelCfg>(out levelCfg, levelId ))
            {
                GameObject go = ResHelper.LoadPrefab("UI/MainUI/ButtonLevelEntity",true);
                // SetParent keeps the world transform, so the scale is reset to one afterwards to
                // undo any scaling inherited from the parent.
                go.transform.SetParent(transLevelParent);
                go.transform.localScale = Vector3.one;
                go.name = levelId.ToString();

                LevelEntity le = go.AddComponent<LevelEntity>();

                // The three flags are chosen by progress. With hadUnlockLevel 5, currentLevel 3
                // and hadOpenLevel 4, level 3 gets (true, true, true), levels 1, 2 and 4 get
                // (false, true, true), level 5 gets (false, false, true) and levels 6 and up get
                // (false, false, false).
                if (i <= GameModel<MainUIModel>.Instance.PlayerInfo.hadUnlockLevel)
                {
                    if (i == GameModel<MainUIModel>.Instance.PlayerInfo.currentLevel)
                    {
                        le.InitUI(i, GameModel<MainUIModel>.Instance.PlayerInfo.starsNumList[i - 1], levelCfg, true, true, true);
                    }
                    else
                    {
                        if (i <= GameModel<MainUIModel>.Instance.PlayerInfo.hadOpenLevel)
                        {
                            le.InitUI(i, GameModel<MainUIModel>.Instance.PlayerInfo.starsNumList[i - 1], levelCfg, false, true, true);
                        }
                        else
                        {
                            le.InitUI(i, GameModel<MainUIModel>.Instance.PlayerInfo.starsNumList[i - 1], levelCfg, false, false, true);
                        }
                    }
                }
                else
                {
                    le.InitUI(i, GameModel<MainUIModel>.Instance.PlayerInfo.starsNumList[i - 1], levelCfg, false, false, false);
                }
            }
        }
    }
    #endregion
}
