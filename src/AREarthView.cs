/*
 * View for the AR scene. ConfigUI loads the AR prefab, finds the back button and tip text,
 * connects the button to the AREarthUI_Back event and shows the tip. The view listens only for
 * that event. On that event it marks the return to the main UI, plays a click sound, shows the
 * loading screen and then starts loading the MainUI scene asynchronously.
 */
using GameCore;
using MVC;
using Notifications;
using UnityEngine;
using UnityEngine.UI;

public class AREarthView : GameView
{

    #region 事件列表
    public override int[] NotificationList
    {
        get
        {
            return new int[] {(int)EUIEventID.AREarthUI_Back};
        }
    }
    #endregion

    #region 事件处理
    public override void NotificationHandler(Notification notice)
    {
        switch (notice.Type)
        {
            case (int)EUIEventID.AREarthUI_Back:
            {
                // This is set before the scene load starts, so the flag is already in place when
                // the MainUI scene comes up.
                GameController<MainUIController>.Instance.isUnitySceneToMainUIScene = true;
                SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.UI, EAudioClipID.BtnClick, 1f);
                // The loading screen goes up first, so it covers the scene while the asynchronous
                // load runs.
                GameController<LoadingController>.Instance.Show(true);
                GameController<LoadingController>.Instance.LoadAsyncScene("MainUI");
            }
            break;
        }
    }
    #endregion

    #region UI表现
    Button btnBack;
    Text textTip;
    #region override ConfigUI
    /// <summary>
    /// 配置UI
    /// </summary>
    protected override void ConfigUI()
    {
        this.AddPrefab("UI/AREarth/AREarthUI", false, false);
        btnBack= GetComponent<Button>("Parent/ButtonBack");
        textTip = GetComponent<Text>("Parent/GameObjectTip/TextTip");
        GameController<MainUIController>.Instance.AddUIEventListener(btnBack, EUIEventID.AREarthUI_Back, null);
        // ConfigUI has just assigned textTip, so calling ShowTip here is safe. An earlier call
        // would meet a null field.
        ShowTip(true);
    }
    #endregion
    //切换关卡提示的显示
    public void ShowTip(bool show)
    {
        textTip.gameObject.SetActive(show);
        // The same language entry is read again on every call, including when the tip is being
        // hidden.
        textTip.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(105001);
    }
    #endregion

    #region OnShow
    public override void OnShow()
    {
        base.OnShow();
    }
    #endregion
}
