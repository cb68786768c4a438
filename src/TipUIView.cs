/*
 * Shows a tip popup whose message depends on the tip type. ConfigUI loads the prefab, labels the
 * OK button and registers it with MainUIController, so it must run before ShowTip uses btnOK and
 * textTip. ShowTip stores the type and sets the text. When OK is pressed, the TipUI_OK
 * notification plays a click sound, hides the waiting UI and this view, and for network or token
 * tips returns to the main platform screen.
 */
using UnityEngine;
using UnityEngine.UI;
using GameCore;
using Notifications;

public class TipUIView : GameView
{
    /// <summary>
    /// The field shares its type's name; in the switches C# resolves EShowTipType.X to the enum
    /// member. ShowTip sets it, and the OK handler reads it to choose the follow-up.
    /// </summary>
    EShowTipType EShowTipType;

    Button btnOK;
    Button btnGoScene;

    Text textTip;

    public override int[] NotificationList
    {
        get
        {
            return new int[]
            {
                (int)EUIEventID.TipUI_OK,
            };
        }
    }

    public override void NotificationHandler(MVC.Notification notice)
    {
        switch ((EUIEventID)notice.Type)
        {
            case EUIEventID.TipUI_OK:
				SingletonMono<AudioController>.Instance.SoundPlay (EAudioType.UI, EAudioClipID.BtnClick, 1.0f);
				GameController<MainUIController>.Instance.ShowWaittingUI(false);
                
                // The view is hidden before BackMain is called for the network and token cases.
                this.Hide(false, false);

                switch (EShowTipType)
                {
                    case EShowTipType.MoraleNotEnough:
                        break;
                    case EShowTipType.NetWortExceptional:
				        SingletonMono<PlatformHelper>.Instance.BackMain ();
                        break;
                    case EShowTipType.TokenExceptional:
				        SingletonMono<PlatformHelper>.Instance.BackMain ();
                        break;
                }
                break;
        }
    }

    #region UI操作 
    protected override void ConfigUI()
	{
		AddPrefab ("UI/Common/TipUI", true, false);
        
		btnOK = GetComponent<Button>("ButtonOK");
        textTip = GetComponent<Text>("TextTip");

        // The OK label is set once here from language entry 103013, not on each ShowTip.
        btnOK.GetComponentInChildren<Text>().text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(103013);

        GameController<MainUIController>.Instance.AddUIEventListener (btnOK, EUIEventID.TipUI_OK);
    }

    public void ShowTip( EShowTipType eShowTipType,string text = null,bool showOK = true)
    {
        EShowTipType = eShowTipType;
        btnOK.gameObject.SetActive(true);

        switch (EShowTipType)
        {
            case EShowTipType.MoraleNotEnough:
                textTip.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(103012);
                break;
            case EShowTipType.NetWortExceptional:
                // The text argument defaults to null, and concatenating null adds nothing, so only
                // the base message shows. A MoraleNotEnough tip ignores the text argument, and any
                // type not listed keeps the previous text.
                textTip.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(103011) + text;
                break;
            case EShowTipType.TokenExceptional:
                textTip.text = Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(103010) + text;
                break;
        }
        // This overrides the activation above. With showOK false the button is hidden, so the
        // TipUI_OK path cannot be triggered from it.
        btnOK.gameObject.SetActive(showOK);
    }

    public override void OnShow()
    {
        base.OnShow();
    }
    #endregion
}
