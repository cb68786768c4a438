/*
 * Runs a step-by-step newbie guide whose progress is kept in PlayerPrefs. CheckNewbie reads the
 * stored strings to start the main guide at step 20001, start the AR guide at 20010, or do
 * nothing. Next loads a step's config, shows the guide view and starts FindUI, which waits for the
 * step's target control, draws it above other UI and hooks its click. CancelHightLight undoes that
 * highlight on click, then either moves to the configured next step or marks the guide finished
 * and removes the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using System;

using GameCore;

public class GuideController : SingletonMono<GuideController>
{
    private Transform maskTra;
    bool isFinish = false;
    private string[] tempNameArray;
    /// <summary>
    /// CATCH_GUIDE_KEY holds the current step id or the PASS marker; CATCH_GUIDE_AR_KEY is compared
    /// with the CANGUIDE marker and set to PASS.
    /// </summary>
    public string CATCH_GUIDE_KEY = "CATCH_GUIDE_KEY";
    public string CATCH_GUIDE_AR_KEY = "CATCH_GUIDE_AR_KEY";
    public string CATCH_GUIDE_PASS = "CATCH_GUIDE_PASS";
    public string CATCH_GUIDE_AR_CANGUIDE = "CATCH_GUIDE_AR_CANGUIDE";
    public void CheckNewbie()
    {
        // A finished AR guide ends every check.
        if (PlayerPrefs.GetString(CATCH_GUIDE_AR_KEY) == CATCH_GUIDE_PASS)
        {
            return;
        }

        if (PlayerPrefs.GetString(CATCH_GUIDE_KEY) == CATCH_GUIDE_PASS)
        {
            Debug.Log("CheckNewbie——");
            // The AR key is set to PASS before step 20010 starts, so the AR guide is offered only
            // once, even if left unfinished.
            if (PlayerPrefs.GetString(CATCH_GUIDE_AR_KEY) == CATCH_GUIDE_AR_CANGUIDE)
            {
                PlayerPrefs.SetString(CATCH_GUIDE_AR_KEY, CATCH_GUIDE_PASS);
                NextNewbie("20010");
            }
            return;
        }

        // PlayerPrefs.GetString returns an empty string for a missing key. On a first run this
        // stores 20001 and recurses, which with the default field values reaches the else branch
        // and starts step 20001.
        if (PlayerPrefs.GetString(CATCH_GUIDE_KEY) == string.Empty)
        {
            Debug.Log("CheckNewbie——");
            PlayerPrefs.SetString(CATCH_GUIDE_KEY, "20001");
            CheckNewbie();
        }
        else
        {
            Debug.Log("CheckNewbie");
            // Any other stored step id is replaced by 20001, so the main guide starts over from
            // its first step.
            PlayerPrefs.SetString(CATCH_GUIDE_KEY, "20001");
            NextNewbie(PlayerPrefs.GetString(CATCH_GUIDE_KEY));
        }
    }

    void Start()
    {

    }

    public void NextNewbie(string id)
    {
        Next(id);
    }

    void OnDestroy()
    {

    }

    #region  下一个引导
    List<string[]> pathNameList = new List<string[]>();


    private string nextId;
    private string currentId;

    private bool isShowBtnNext = false;
    GuideCfg cfg;

    void Next(string id)
    {       
        AudioController.Instance.SoundPlay(EAudioType.Guide, EAudioClipID.Pop, 1f); //音效            
        Debug.Log("Next:" + id);
        // The ids and remembered objects are cleared first, so an id with no config leaves no
        // stale step behind, and no view is shown then.
        nextId = string.Empty;
        currentId = string.Empty;
        tempHighGo = null;
        tempGuideNextBtnGo = null;
        if (GameModel<MainUIModel>.Instance.GetConfig(out cfg, id))
        {
            GameController<MainUIController>.Instance.ShowGuideUIView();
            GameController<MainUIController>.Instance.GuideUIView.UpdateShow(Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(cfg.dialogue),cfg.dialoguePosition,Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(cfg.nextBtnText),cfg.nextBtnPosition,cfg.fingerPosition);
            // Steps with next-button text also advance when btnOK is clicked, not only through the
            // highlighted control.
            if (!string.IsNullOrEmpty(cfg.nextBtnText))
            {
                EventTriggerListener.GetListener(GameController<MainUIController>.Instance.GuideUIView.btnOK.gameObject).onPointerClick += CancelHightLight;
                tempGuideNextBtnGo  = GameController<MainUIController>.Instance.GuideUIView.btnOK.gameObject;
            }           
            nextId = cfg.nextId;
            currentId = cfg.Key;
            // triggerBtnPath may be null, in which case FindUI highlights nothing.
            ShowHightLight(cfg.triggerBtnPath);
        }
    }
    /// <summary>
    /// Splits a comma list into dot-separated names and switches on the first part; each case
    /// breaks without further work.
    /// </summary>
    void ExcutedEvent(string events)
    {
        string[] splitName = events.Split(',');
        if (splitName.Length > 0)
        {
            for (int i = 0; i < splitName.Length; i++)
            {
                string[] pathName = splitName[i].Split('.');
                switch (pathName[0])
                {
                    case "enUIEventID":
                        break;
                    case "EventID":
                        break;
                    default:
                        break;
                }
            }
        }
    }

    private void ShowHightLight(string path)
    {
        StartCoroutine(FindUI(path));
    }

    private GameObject tempHighGo;
    private GameObject tempGuideNextBtnGo = null;
    private GraphicRaycaster graphicRaycaster;
    private Canvas canvas;
    private GameObject tempGo;
    void CancelHightLight(GameObject go)
    {
        //音效
        AudioController.Instance.SoundPlay(EAudioType.UI, EAudioClipID.BtnClick, 1f);
        //隐藏高亮
        if (tempHighGo != null)
        {

            // Destroy on components takes effect at the end of the frame, removing the sorting
            // Canvas and raycaster that FindUI gave the highlight.
            graphicRaycaster = tempHighGo.GetComponent<GraphicRaycaster>();
            canvas = tempHighGo.GetComponent<Canvas>();
            if (graphicRaycaster != null)
            {
                Destroy(graphicRaycaster);

            }
            if (canvas != null)
            {
                Destroy(canvas);

            }
          
            // Unsubscribing from both the highlighted control and the next button stops a later
            // click on either from advancing the guide again.
            EventTriggerListener.GetListener(tempHighGo).onPointerClick -= CancelHightLight;



        }
        //退出时直接关闭下一步按钮
        if (tempGuideNextBtnGo!=null)
        {
            Debug.Log("CancelHightLight_UnBind_tempGuideNextBtnGo");
            EventTriggerListener.GetListener(tempGuideNextBtnGo).onPointerClick -= CancelHightLight;
        }

        // The clicked object, either the highlight or btnOK, gets the same cleanup.
        graphicRaycaster = go.GetComponent<GraphicRaycaster>();
        canvas = go.GetComponent<Canvas>();
        if (graphicRaycaster != null)
        {
            Destroy(graphicRaycaster);

        }
        if (canvas != null)
        {
            Destroy(canvas);

        }
        EventTriggerListener.GetListener(go).onPointerClick -= CancelHightLight;
        Debug.Log("CancelHightLight_currentId:" + currentId);
        if (!string.IsNullOrEmpty(nextId))
        {
             // The next id is saved before that step is shown, and Next then replaces the view's
             // content.
             PlayerPrefs.SetString(CATCH_GUIDE_KEY, nextId);
            NextNewbie(nextId);


        }
        else
        {
            // With no next id the guide ends: step 20010 finishes the AR guide, and any other
            // final step marks the main guide passed.
            if (currentId == "20010")
            {
                PlayerPrefs.SetString(CATCH_GUIDE_AR_KEY, CATCH_GUIDE_PASS);
            }
            else if(currentId == "20007")
            {
                PlayerPrefs.SetString(CATCH_GUIDE_KEY, CATCH_GUIDE_PASS);
                Debug.Log("CancelHightLight_catch:" + PlayerPrefs.GetString(CATCH_GUIDE_KEY));
            }
            else
            {
                PlayerPrefs.SetString(CATCH_GUIDE_KEY, CATCH_GUIDE_PASS);
            }

            // The view is destroyed and its reference cleared so no stale reference to it remains.
            if (GameController<MainUIController>.Instance.GuideUIView != null)
            {
                GameController<MainUIController>.Instance.GuideUIView.DestorySelf();
                GameController<MainUIController>.Instance.GuideUIView = null;
            }
        }
    }

    IEnumerator FindUI(string pathName)
    {
        Debug.Log("FindUI:" + pathName);
        if (pathName == null)
            yield break;
        GameObject go = NewbieGuideSingletion<NewbieGuideManager>.Instance.Find(pathName);


        // Polls every 0.1 seconds until the target exists and waits indefinitely if the path is
        // never found.
        while (go == null)
        {
            yield return new WaitForSeconds(0.1f);
            Debug.Log("wait");
            go = NewbieGuideSingletion<NewbieGuideManager>.Instance.Find(pathName);
        }

        tempHighGo = go;

        // Its own Canvas with overrideSorting and order 100 draws the target above UI with a lower
        // order, and the GraphicRaycaster lets that nested canvas still receive clicks.
        Canvas canvas = go.GetComponent<Canvas>();
        if (canvas)
        {
            canvas.overrideSorting = true;
            canvas.sortingOrder = 100;
        }
        else
        {
            canvas = go.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 100;
        }
        GraphicRaycaster graphicRaycaster = go.GetComponent<GraphicRaycaster>();
        if (graphicRaycaster)
        {
        }
        else
        {
            graphicRaycaster = go.AddComponent<GraphicRaycaster>();
        }

        // A click on the highlighted control is what advances the guide.
        if (!isShowBtnNext)
            EventTriggerListener.GetListener(go).onPointerClick += CancelHightLight;
    }
    #endregion
}
