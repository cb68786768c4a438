/*
 * Shows the pre-battle panel for the level chosen in MainUIModel and starts that level. ConfigUI
 * loads the prefab and finds its texts and images by path. It also fills the fixed labels from
 * language ids and binds the back and start buttons to UI events through MainUIController;
 * NotificationHandler then receives those events. Each OnShow rereads chooseLevelCfg, so the
 * caller must set it first, as LevelEntity.OnBtnSelf does. Starting a level spends morale equal to
 * its phy value, or shows a tip when the player has too little.
 */
using MVC;
using GameCore;
using UnityEngine.UI;
using Notifications;
using UnityEngine;

//关卡出征前准备UI
public class LevelPrepareUIView : GameView
{
    Button btnBack;
    Button btnStart;
    Text textLevelTitle;
    Image imagePeople;
    Text textLevelInfroduce;
    Text textMorale;
    Text textRewardTip;
    Text textMoreRewardTip;
    Image imageReward;
    Image imageMoreReward;
    Text textMoreRewardNum;
    Text textRewardNum;

    Text ButtonStartText;
    Text TextRewardTipTitle;
    Text TextMoreRewardTipTitle;
    Text TextReward;
    Text TextMoreReward;
    int rewardNum;
    int moreRewardNum;

    #region View回调

    /// <summary>
    /// Only these two event ids reach NotificationHandler; a new button needs its id added here and
    /// a listener added in ConfigUI.
    /// </summary>
    public override int[] NotificationList
    {
        get
        {
            return new int[] {
                (int)Notifications.EUIEventID.LevelPrepareUI_Back,
                (int)Notifications.EUIEventID.LevelPrepareUI_Start,
            };
        }
    }

    public override void NotificationHandler(Notification notice)
    {
        switch (notice.Type)
        {
            case (int)Notifications.EUIEventID.LevelPrepareUI_Back:
                SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.UI, EAudioClipID.BtnClick);
                // Back only hides this view; the chosen level and config stay in the model.
                Hide(false, false);
                break;
            case ((int)Notifications.EUIEventID.LevelPrepareUI_Start):
                SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.UI, EAudioClipID.BtnClick);
                OnBtnStartClick();
                break;
        }
    }

    protected override void ConfigUI()
    {
        // The prefab must be added before any lookup below, because every path resolves inside it.
        AddPrefab("UI/MainUI/LevelPrepareUI");
        btnBack = GetComponent<Button>("ButtonBack");
        btnStart = GetComponent<Button>("ButtonStart");
        //事件监听
        GameController<MainUIController>.Instance.AddUIEventListener(btnBack, EUIEventID.LevelPrepareUI_Back);
        GameController<MainUIController>.Instance.AddUIEventListener(btnStart, EUIEventID.LevelPrepareUI_Start);

        textLevelTitle = GetComponent<Text>("TextLevelTitle");
        textLevelInfroduce = GetComponent<Text>("TextLevelIntroduce/TextLevelIntroduce");
        textMorale = GetComponent<Text>("ImageBgMorale/TextMorale");
        textRewardTip = GetComponent<Text>("ImageBgReward/Reward/TextRewardTip");
        textRewardNum = GetComponent<Text>("ImageBgReward/Reward/TextRewardNum/TextRewardNum");
        textMoreRewardTip = GetComponent<Text>("ImageBgReward/MoreReward/TextMoreRewardTip");
        textMoreRewardNum = GetComponent<Text>("ImageBgReward/MoreReward/TextMoreRewardNum/TextMoreRewardNum");
        imagePeople = GetComponent<Image>("ImagePeople");
        imageReward = GetComponent<Image>("ImageBgReward/Reward/ImageReward");
        imageMoreReward = GetComponent<Image>("ImageBgReward/MoreReward/ImageMoreReward");


        ButtonStartText = GetComponent<Text>("ButtonStart/ButtonStartText");
        // These labels depend only on fixed language ids, so they are set once here rather than on
        // each OnShow.
        ButtonStartText.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(104004);
        TextRewardTipTitle = GetComponent<Text>("ImageBgReward/Reward/TextRewardTipTitle");
        TextRewardTipTitle.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(104005);
        TextReward= GetComponent<Text>("ImageBgReward/Reward/TextReward");
        TextReward.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(104002);
        TextMoreRewardTipTitle = GetComponent<Text>("ImageBgReward/MoreReward/TextMoreRewardTipTitle");
        TextMoreRewardTipTitle.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(104006);
        TextMoreReward = GetComponent<Text>("ImageBgReward/MoreReward/TextMoreReward");
        TextMoreReward.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(104003);

    }

    public override void OnShow()
    {
        base.OnShow();

        textLevelTitle.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(GameModel<MainUIModel>.Instance.chooseLevelCfg.taskName);
        textLevelInfroduce.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(GameModel<MainUIModel>.Instance.chooseLevelCfg.titleDes);
        // The morale cost is shown as a minus sign followed by phy, so phy 2 displays -2.
        textMorale.text = "-" + GameModel<MainUIModel>.Instance.chooseLevelCfg.phy;
        textRewardTip.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(GameModel<MainUIModel>.Instance.chooseLevelCfg.successDes);
        textMoreRewardTip.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(GameModel<MainUIModel>.Instance.chooseLevelCfg.morePro);

        imagePeople.sprite = ResHelper.LoadSprite(GameModel<MainUIModel>.Instance.chooseLevelCfg.bg_handi);

        // GetPropImagePath returns the sprite path and writes the item count into rewardNum, which
        // the count text then shows; the extra reward below works the same way with moreRewardNum.
        imageReward.sprite = ResHelper.LoadSprite(Singleton<ConfigHelper>.Instance.GetPropImagePath(out rewardNum, GameModel<MainUIModel>.Instance.chooseLevelCfg.reward));
        // preserveAspect keeps icons of different shapes from stretching to fill the image rect.
        imageReward.preserveAspect = true;
        

        textRewardNum.text = "X" + rewardNum;

        imageMoreReward.sprite = ResHelper.LoadSprite(Singleton<ConfigHelper>.Instance.GetPropImagePath(out moreRewardNum, GameModel<MainUIModel>.Instance.chooseLevelCfg.moreReward));
        imageMoreReward.preserveAspect = true;
        textMoreRewardNum.text = "X" + moreRewardNum;
    }

    /// <summary>
    /// 开始按钮
    /// </summary>
    void OnBtnStartClick()
    {

        // Equal morale is enough: with phy 2, a player holding 2 may start and is left with 0.
        if (GameModel<MainUIModel>.Instance.PlayerInfo.mMorale >= GameModel<MainUIModel>.Instance.chooseLevelCfg.phy)
        {
            // The message joins the level, the negative cost and the remaining morale with commas:
            // level 3, phy 2 and morale 10 give "3,-2,8".
            string goToLevelMsg = GameModel<MainUIModel>.Instance.chooseLevel + "," + "-" + GameModel<MainUIModel>.Instance.chooseLevelCfg.phy + "," + (GameModel<MainUIModel>.Instance.PlayerInfo.mMorale - GameModel<MainUIModel>.Instance.chooseLevelCfg.phy).ToString();
            GameController<MainUIController>.Instance.Send_GoToLevel(goToLevelMsg);
        }
        else
        {
            // The player's morale is left unchanged on this path.
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.MoraleNotEnough, true, string.Empty, true, true);
        }
    }


    #endregion
}
