/*
 * Tutorial overlay made of a dialogue box, a next button and a pointing finger. ConfigUI loads the
 * guide prefab and finds those parts. UpdateShow then shows each part, positions it and sets its
 * text, or hides it when its argument is null. DestorySelf hides the view and removes it.
 */
using GameCore;
using MVC;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 层名：GuideLayer
/// </summary>
public class GuideUIView : GameView
{
    #region 事件列表
    public override int[] NotificationList
    {
        get { return new int[] { }; }
    }
    #endregion

    #region 事件处理
    public override void NotificationHandler(Notification notice)
    {
        switch (notice.Name)
        {
        }
    }
    #endregion

    #region UI表现

    RectTransform transContent;
    Text textDialog;

    public Button btnOK;
    Text textOk;

    ///手指
    RectTransform imageFiger;

    #region override ConfigUI
    /// <summary>
    /// 配置UI
    /// </summary>
    protected override void ConfigUI()
    {
        AddPrefab("UI/Common/GuideUI", true, false);
        transContent = GetComponent<RectTransform>("GameObjectText");
        textDialog = GetComponent<Text>("GameObjectText/TextDialog");
        btnOK = GetComponent<Button>("ButtonNext");
        textOk = GetComponent<Text>("ButtonNext/Text");
        imageFiger = GetComponent<RectTransform>("ImageFinger");
    }
    #endregion
    #endregion

    #region OnShow
    public override void OnShow()
    {
        base.OnShow();
    }
    #endregion

    public void DestorySelf()
    {
        Hide(false, false);
        // Hiding happens before removal, so the overlay is off screen when OnRemove runs.
        OnRemove(true);
    }

    #region UpdateShow
    /// <summary>
    /// Scratch array that is reused for each of the three position strings in turn.
    /// </summary>
    string[] tempStrs;
    /// <summary>
    /// Each position is an "x;y" string of whole numbers; for example, "120;-40" sets
    /// anchoredPosition to (120, -40). If content or btnOkText is passed without its position,
    /// tempStrs is null and indexing it throws. A value such as "1.5" fails int.Parse.
    /// </summary>
    public void UpdateShow(string content = null, string contentPos=null, string btnOkText=null, string btnOkPos = null, string fingerPos = null)
    {
        tempStrs = contentPos != null ? contentPos.Split(';') : null;
        if (content != null)
        {
            transContent.gameObject.SetActive(true);
            transContent.anchoredPosition = new Vector2(int.Parse(tempStrs[0]), int.Parse(tempStrs[1]));
            textDialog.text = content;
        }
        else
        {
            transContent.gameObject.SetActive(false);
        }
        // The button's visibility depends on btnOkText, but its position comes from btnOkPos.
        tempStrs = btnOkPos != null ? btnOkPos.Split(';') : null;
        if (btnOkText != null)
        {
            btnOK.gameObject.SetActive(true);
            btnOK.GetComponent<RectTransform>().anchoredPosition = new Vector2(int.Parse(tempStrs[0]), int.Parse(tempStrs[1]));
            textOk.text = btnOkText;
        }
        else
        {
            btnOK.gameObject.SetActive(false);
        }
        tempStrs = fingerPos != null ? fingerPos.Split(';') : null;
        // The finger has no text, so its position string alone decides whether it is shown.
        if (fingerPos != null)
        {
            imageFiger.gameObject.SetActive(true);
            imageFiger.anchoredPosition = new Vector2(int.Parse(tempStrs[0]), int.Parse(tempStrs[1]));
        }
        else
        {
            imageFiger.gameObject.SetActive(false);
        }
    }
    #endregion
}
