/*
 * Draws one level node on the level map and routes its clicks. InitUI receives the level number,
 * star count, config and three state flags. It places the node at the config coordinates and picks
 * sprites for one of four states: current, open with stars, earlier and grayed, or locked. Awake
 * must have cached the child parts that InitUI writes to. Clicking the node stores the level and
 * config in MainUIModel and opens the prepare view, while the AR button, possible only on
 * multiples of five, loads the AR scene.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;
using UnityEngine.SceneManagement;

public class LevelEntity : MonoBehaviour
{
    Transform trans;
    RectTransform rectTransform;
    Image imageIconGk;
    Image imageNum;
    /// <summary>
    /// Fixed at three slots, filled from the children ImageStar1 to ImageStar3 in Awake; InitUI
    /// lights the first starNum of them.
    /// </summary>
    Image[] imagesStar = new Image[3];
    GameObject goStar;
    GameObject goCurrent;
    Image imageNowBg;
    Image imageNowRenwu;
    Button btnSelf;
    Button btnAR;
    Image imageBtnAR;
    int selfLevel;
    LevelCfg cfg;
    bool isUnlock = false;//已解锁

    void Awake()
    {
        trans = this.transform;
        btnSelf = trans.GetComponent<Button>();
        btnSelf.onClick.AddListener(this.OnBtnSelf);

        rectTransform = trans.GetComponent<RectTransform>();
        imageIconGk = trans.Find("Image_icon_gk").GetComponent<Image>();
        imageNum = trans.Find("ImageNum").GetComponent<Image>();
        goStar = trans.Find("Star").gameObject;

        //星星
        for (int i = 1; i < 4; i++)
        {
            // The index is shifted by one so ImageStar1 lands in slot 0.
            imagesStar[i - 1] = goStar.transform.Find("ImageStar" + i).GetComponent<Image>();
        }

        goCurrent = trans.Find("Current").gameObject;
        imageNowBg = trans.Find("Current/ImageNowBg").GetComponent<Image>();
        imageNowRenwu = trans.Find("Current/ImageNowRenwu").GetComponent<Image>();

        btnAR = trans.Find("ButtonAR").GetComponent<Button>();
        btnAR.onClick.AddListener(this.OnBtnAR);
        imageBtnAR = trans.Find("ButtonAR").GetComponent<Image>();
        // The AR button starts hidden and only ShowBtnAR turns it on, so a node that never reaches
        // ShowBtnAR keeps it hidden.
        imageBtnAR.gameObject.SetActive(false);
    }

    public void OnBtnAR()
    {
        SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.UI, EAudioClipID.BtnClick);
        // Integer division maps the level to the AR state: level 10 gives 10 / 5 + 1 = 3, and
        // level 14 also gives 3.
        GameController<MainUIController>.Instance.GoARScene(selfLevel / 5 + 1);
    }


    #region  打开对应等级的关卡出战前状态界面
    public void OnBtnSelf()
    {
        SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.UI, EAudioClipID.BtnClick);
        // A level above hadOpenLevel still plays the click sound but opens nothing.
        if (selfLevel > GameModel<MainUIModel>.Instance.PlayerInfo.hadOpenLevel)
        {
            return;
        }
        // Both values must be set before the view opens, because LevelPrepareUIView.OnShow reads
        // chooseLevelCfg and OnBtnStartClick reads chooseLevel.
        GameModel<MainUIModel>.Instance.chooseLevel = selfLevel;
        GameModel<MainUIModel>.Instance.chooseLevelCfg = cfg;
        GameController<MainUIController>.Instance.ShowLevelPrepareUIView();
        
    }
    #endregion

    public void InitUI(int levelNum, int starNum, LevelCfg levelCfg, bool isCurrent, bool isOpen, bool isUnlock)
    {
        selfLevel = levelNum;
        this.isUnlock = isUnlock;
        cfg = levelCfg;
        // taskCoor is read as x at index 0 and y at index 1 of the anchored position.
        rectTransform.anchoredPosition = new Vector2(cfg.taskCoor[0], cfg.taskCoor[1]);
        if (this.isUnlock)
        {
            //当前关卡
            if (isCurrent)
            {
                imageIconGk.sprite = ResHelper.LoadSprite(cfg.imageIconGkNormal);
                // Levels below 10 get a leading zero in the sprite name: level 7 loads bg_07, and
                // level 12 loads bg_12.
                if (selfLevel < 10)
                {
                    imageNum.sprite = ResHelper.LoadSprite("bg_0" + selfLevel);
                }
                else
                {
                    imageNum.sprite = ResHelper.LoadSprite("bg_" + selfLevel);
                }


                goStar.SetActive(false);
                goCurrent.SetActive(true);
                imageNowBg.sprite = ResHelper.LoadSprite(cfg.bgNow);
                imageNowRenwu.sprite = ResHelper.LoadSprite(cfg.bgNowRenwu);
                ShowBtnAR();
            }
            //未通关
            else if (isOpen)
            {
                imageIconGk.sprite = ResHelper.LoadSprite(cfg.imageIconGkNormal);
                if (selfLevel < 10)
                {
                    imageNum.sprite = ResHelper.LoadSprite("bg_0" + selfLevel);
                }
                else
                {
                    imageNum.sprite = ResHelper.LoadSprite("bg_" + selfLevel);
                }


                goStar.SetActive(true);
                // Slot i is lit when starNum exceeds i. With starNum 2, slots 0 and 1 show
                // icon_star and slot 2 shows icon_star_off; a starNum of 0 or less leaves all
                // three off.
                for (int i = 0; i < 3; i++)
                {
                    //星星不足
                    if (starNum <= i)
                    {
                        imagesStar[i].sprite = ResHelper.LoadSprite("icon_star_off");
                    }
                    //星星足
                    else
                    {
                        imagesStar[i].sprite = ResHelper.LoadSprite("icon_star");
                    }
                }

                goCurrent.SetActive(false);
                ShowBtnAR();
            }
            //早已通关
            else
            {
                // Earlier levels switch to the config's gray icon and the _gray digit sprite, and
                // they skip ShowBtnAR.
                imageIconGk.sprite = ResHelper.LoadSprite(cfg.imageIconGkNo);
                if (selfLevel < 10)
                {
                    imageNum.sprite = ResHelper.LoadSprite("bg_0" + selfLevel + "_gray");
                }
                else
                {
                    imageNum.sprite = ResHelper.LoadSprite("bg_" + selfLevel + "_gray");
                }

                goStar.SetActive(false);
                goCurrent.SetActive(false);
            }
        }
        else
        {
            //未解锁
            imageIconGk.sprite = ResHelper.LoadSprite("icon_gk_off_01");
            // SetNativeSize resizes the image to the locked sprite, and the digit image is hidden
            // rather than swapped.
            imageIconGk.SetNativeSize();
            imageNum.gameObject.SetActive(false);
            goStar.SetActive(false);
            goCurrent.SetActive(false);

        }

    }


    private void ShowBtnAR()
    {
        // Only multiples of five can show the button: level 15 passes, while level 14 returns and
        // leaves the button as it was.
        if (selfLevel % 5 == 0)
        {
            //引导关卡
            if (LocalCacheHelper.GetCacheToInt("AutoAR30Level") == 1 && selfLevel == GameModel<MainUIModel>.Instance.playerInfo.hadUnlockLevel)
            {
                // This branch lets the node equal to hadUnlockLevel show the button when the
                // AutoAR30Level cache holds 1. The next branch covers every node below
                // hadUnlockLevel.
                imageBtnAR.gameObject.SetActive(true);
                imageBtnAR.sprite = ResHelper.LoadSprite("button_ar");
            }
            //当前章节
            else if(selfLevel < GameModel<MainUIModel>.Instance.playerInfo.hadUnlockLevel)
            {
                imageBtnAR.gameObject.SetActive(true);
                imageBtnAR.sprite = ResHelper.LoadSprite("button_ar");

            }

        }
    }
}
