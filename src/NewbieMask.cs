/*
 * Builds a full-screen guide overlay from the Newbie/NewbieMask prefab and exposes setters that
 * show and position its hero image, dialog text, next button, pointing finger and a tip popup. The
 * constructor instantiates the prefab, sizes it to its parent, caches child components by
 * hierarchy path and wires button listeners, then calls Init to hide the optional pieces. Callers
 * then turn pieces on one at a time, passing positions as "x;y" strings. The face and voice
 * buttons open the popup with text stored earlier through the tip setters, and the popup's query
 * button closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewbieMask
{
    Image imageHero;
    Transform textTrans;
    Text textDialog;
    public Button buttonNext;
    Text textBtnNext;
    GameObject go;
    Transform imageFinger;
    Button btnFace;
    Button btnVoice;
    public Button btnCheckNext;
    Text btnCheckNextText;
    GameObject pop;
    Text popTipText;
    Button btnPopQuery;
    Text btnPopQueryText;
    Image selfMask;
    RectTransform rect;

    string faceTipText;
    string voiceTipText;

    public NewbieMask(Transform parent)
    {
        // Child lookups below use fixed paths inside the prefab. If a child is renamed, Find
        // returns null and the following GetComponent call throws.
        go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>("Newbie/NewbieMask"));
        go.transform.SetParent(parent);
        go.transform.localScale = Vector3.one;
        rect = go.transform.GetComponent<RectTransform>();
        rect.anchoredPosition3D = Vector3.zero;
        Debug.Log("NewbieMask:" + go.transform.parent.GetComponent<RectTransform>().sizeDelta);
        // Copies the parent's sizeDelta so the overlay covers the same area, which requires the
        // parent to carry a RectTransform.
        rect.sizeDelta = go.transform.parent.GetComponent<RectTransform>().sizeDelta;
        //这些东西都隐藏了的
        imageHero = go.transform.Find("ImageHero").GetComponent<Image>();
        textTrans = go.transform.Find("GameObjectText");
        textDialog = go.transform.Find("GameObjectText/TextDialog").GetComponent<Text>();
        buttonNext = go.transform.Find("ButtonNext").GetComponent<Button>();
        textBtnNext = go.transform.Find("ButtonNext/Text").GetComponent<Text>();
        imageFinger = go.transform.Find("ImageFinger");
        buttonNext.onClick.AddListener(OnBtnNext);

        btnFace = go.transform.Find("ButtonFace").GetComponent<Button>();
        btnFace.onClick.AddListener(OnBtnFace);
        btnVoice = go.transform.Find("ButtonVoice").GetComponent<Button>();
        btnVoice.onClick.AddListener(OnBtnVoice);

        btnCheckNext = go.transform.Find("ButtonCheckNext").GetComponent<Button>();
        btnCheckNext.onClick.AddListener(OnBtnCheckNext);
        btnCheckNextText = go.transform.Find("ButtonCheckNext/Text").GetComponent<Text>();

        pop = go.transform.Find("Pop").gameObject;
        popTipText = go.transform.Find("Pop/PopTipText").GetComponent<Text>();
        btnPopQuery = go.transform.Find("Pop/ButtonPopQuery").GetComponent<Button>();
        btnPopQuery.onClick.AddListener(OnBtnPopQuery);
        btnPopQueryText = go.transform.Find("Pop/ButtonPopQuery/Text").GetComponent<Text>();

        // The root Image is the dimming mask itself, which SetSelfMask toggles.
        selfMask = go.GetComponent<Image>();
        Init();
    }

    /// <summary>
    /// Uses SetParent's default of keeping world position, whereas the constructor resets scale and
    /// position after parenting.
    /// </summary>
    public void SetParent(Transform parent)
    {
        go.transform.SetParent(parent);
    }

    /// <summary>
    /// The tip text must be set through SetBtnFaceTipText first; until then the popup shows null
    /// text.
    /// </summary>
    void OnBtnFace()
    {
        ShowPop(true, faceTipText);
    }

    void OnBtnVoice()
    {
        ShowPop(true, voiceTipText);
    }

    void OnBtnCheckNext()
    {
    }

    void OnBtnPopQuery()
    {
        ShowPop(false);
    }

    void OnBtnNext()
    {
    }

    /// <summary>
    /// Destroys the whole overlay, including a finger still parented to it. A finger moved under
    /// another parent by SetFinger survives.
    /// </summary>
    public void Destory()
    {
        GameObject.Destroy(go);
    }

    /// <summary>
    /// Hides every optional child, leaving the root and its mask Image visible. The constructor
    /// calls it, and callers can call it again to reset between steps.
    /// </summary>
    public void Init()
    {
        imageHero.gameObject.SetActive(false);
        textTrans.gameObject.SetActive(false);
        buttonNext.gameObject.SetActive(false);
        imageFinger.gameObject.SetActive(false);

        btnFace.gameObject.SetActive(false);
        btnVoice.gameObject.SetActive(false);
        btnCheckNext.gameObject.SetActive(false);

        pop.gameObject.SetActive(false);
    }

    public void CheckFaceAndVoice()
    {
    }

    /// <summary>
    /// Toggles the Button component rather than its GameObject. This changes whether clicks are
    /// handled, but leaves the object's visibility, hidden by Init, unchanged.
    /// </summary>
    public void EnableFaceBtn(bool show)
    {
        btnFace.enabled = show;
    }

    public void EnableVoiceBtn(bool show)
    {
        btnVoice.enabled = show;
    }

    public void SetBtnFaceTipText(string text)
    {
        faceTipText = text;
    }

    public void SetBtnVoiceTipText(string text)
    {
        voiceTipText = text;
    }

    /// <summary>
    /// Both visibility and label are applied on every call, so calling with no arguments shows the
    /// button and sets its label to null.
    /// </summary>
    public void SetCheckNext(string text = null, bool show = true)
    {
        btnCheckNext.gameObject.SetActive(show);
        btnCheckNextText.text = text;
    }

    public void SetPopQueryBtnText(string queryText)
    {
        btnPopQueryText.text = queryText;
    }

    /// <summary>
    /// The content is overwritten even when hiding, so ShowPop(false) also clears the tip text from
    /// an earlier call.
    /// </summary>
    public void ShowPop(bool show, string content = null)
    {
        pop.SetActive(show);
        popTipText.text = content;
    }

    /// <summary>
    /// Turning the mask off also hides the dialog and next button, but leaves the hero, finger and
    /// other buttons as they are.
    /// </summary>
    public void SetSelfMask(bool show)
    {
        selfMask.enabled = show;
        if (!show)
        {
            textTrans.gameObject.SetActive(false);
            buttonNext.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Activates the hero image and moves it only when pos is non-empty; otherwise it keeps its
    /// prefab position or its last one.
    /// </summary>
    public void SetPeople(string name, string pos = null)
    {
        imageHero.gameObject.SetActive(true);
        SetRectTransformPos(imageHero.GetComponent<RectTransform>(), pos);
    }

    public void SetDialog(string content, string pos = null)
    {
        textTrans.gameObject.SetActive(true);
        SetRectTransformPos(textTrans.GetComponent<RectTransform>(), pos);
        textDialog.text = content;
    }

    public void SetBtnNext(string name, string pos = null)
    {
        buttonNext.gameObject.SetActive(true);
        SetRectTransformPos(buttonNext.GetComponent<RectTransform>(), pos);
        textBtnNext.text = name;
    }

    /// <summary>
    /// With no parent, the finger returns to the overlay root. With a parent, it moves under that
    /// Transform and pos is applied in the new parent's space, so the finger can sit on a target UI
    /// element.
    /// </summary>
    public void SetFinger(string pos, Transform parent = null)
    {
        if (parent == null)
            imageFinger.transform.SetParent(go.transform);
        else
            imageFinger.transform.SetParent(parent);
        imageFinger.gameObject.SetActive(true);
        SetRectTransformPos(imageFinger.GetComponent<RectTransform>(), pos);
    }

    /// <summary>
    /// Call after pointing at an external target so the finger is again a child of the overlay and
    /// is destroyed with it.
    /// </summary>
    public void ResetFinger()
    {
        imageFinger.transform.SetParent(go.transform);
    }

    /// <summary>
    /// Expects "x;y", e.g. "120;-40" gives anchoredPosition (120, -40). Null or empty pos leaves
    /// the position unchanged, while fewer than two parts or non-numeric parts throw.
    /// </summary>
    void SetRectTransformPos(RectTransform rect, string pos)
    {
        if (pos != null && pos != string.Empty)
        {
            string[] posArr = pos.Split(';');
            rect.anchoredPosition = new Vector2(float.Parse(posArr[0]), float.Parse(posArr[1]));
        }
    }
}
