/*
 * Talks to the pet web API over HTTP POST. SigleSend, PullData and PushData each build a WWWForm
 * with the platform pet id and token, then start the shared SendPost coroutine. SendPost shows a
 * waiting UI, posts the form and checks the reply. On success it fills MainUIModel.playerInfo,
 * asks MainUIController to refresh, and passes the data on through PlatformHelper. Each failure
 * shows a tip, waits 5 seconds and calls RequestAgain, which stops this component's coroutines and
 * asks PlatformHelper to refresh the token; Update forces that same path if a request is still
 * pending after 20 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameCore;
using UnityEngine.UI;
using MVC;

/// <summary>
/// Http请求单例
/// </summary>
public class HttpsController : SingletonMono<HttpsController>
{
    /// <summary>
    /// 请求连接头像
    /// </summary>
    public const string URL_HEADER = "https://pet-api.example/index.php?s=";

    /// <summary>
    /// 是否正在发生请求
    /// </summary>
    private bool isSendPostRequest;

    /// <summary>
    /// 发生请求的时间（网络等待计时器）
    /// </summary>
    private float sendPostRequestTime;

    /// <summary>
    /// 网络等待超时的请求类型
    /// </summary>
    private HttpMsgType sendPostHttpMsgType;

    /// <summary>
    /// 请求接收的文本信息
    /// </summary>
    private string wwwText;

    /// <summary>
    /// 检查网络可行性
    /// </summary>
    public bool CheckNetwork
    {
        // Returns true only when Unity reports no reachability at all, so true means the device is
        // offline.
        get {
            if (Application.internetReachability == NetworkReachability.NotReachable) {
                return true;
            } else {
                return false;
            }
        }
    }

    /// <summary>
    /// 单值请求
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void SigleSend(SigleMsgType type, int value)
    {
        Debug.Log(string.Empty + "SigleSend:" + type + " value:" + value);
        string url = URL_HEADER + "Pet.Update";
        WWWForm form = new WWWForm();
        form.AddField("petid", SingletonMono<PlatformHelper>.Instance.TokenID);
        form.AddField("token", SingletonMono<PlatformHelper>.Instance.Token);
        // The type picks the form field name; for example, SigleGold with 500 adds mGold=500. A
        // type with no case adds no field, and then only the id and token are sent.
        switch (type) {
        case SigleMsgType.SigleLevel:
            form.AddField("mLevel", value);
            break;
        case SigleMsgType.SigleExp:
            form.AddField("mExp", value);
            break;
        case SigleMsgType.SigleGold:
            form.AddField("mGold", value);
            break;
        case SigleMsgType.SigleMorale:
            form.AddField("mMorale", value);
            break;
        case SigleMsgType.SigleHP:
            form.AddField("mHP", value);
            break;
        case SigleMsgType.SigleHunger:
            form.AddField("mHunger", value);
            break;
        case SigleMsgType.SigleSprite:
            // SigleSprite is posted under the field name mSprit.
            form.AddField("mSprit", value);
            break;
        case SigleMsgType.SigleFace:
            form.AddField("mFaces", value);
            break;
        case SigleMsgType.SiglePowerBall:
            form.AddField("mPowerBall", value);
            break;
        case SigleMsgType.SiglePowerBottle:
            form.AddField("mPowerBottle", value);
            break;
        case SigleMsgType.SiglePowerCryStal:
            form.AddField("mPowerCrystal", value);
            break;
        case SigleMsgType.SiglePowerStone:
            form.AddField("mPowerStone", value);
            break;
        case SigleMsgType.SiglePowerMedic:
            form.AddField("mPowerMedic", value);
            break;
        case SigleMsgType.SiglePowerSong:
            form.AddField("mPlaySong", value);
            break;
        case SigleMsgType.SiglePowerAlbum:
            form.AddField("mPlayAlbum", value);
            break;
        case SigleMsgType.SiglePowerBun:
            form.AddField("mPowerBun", value);
            break;
        case SigleMsgType.SiglePowerFlower:
            form.AddField("mPlayFlower", value);
            break;
        }
        StartCoroutine(SendPost(url, form, HttpMsgType.SigleMsg));
    }

    /// <summary>
    /// 拉取数据
    /// </summary>
    public void PullData()
    {
        // A pull carries only the id and token. Its reply goes through the same success path in
        // SendPost as an update.
        string url = URL_HEADER + "Pet.GetPet";
        WWWForm form = new WWWForm();
        form.AddField("petid", SingletonMono<PlatformHelper>.Instance.TokenID);
        form.AddField("token", SingletonMono<PlatformHelper>.Instance.Token);
        StartCoroutine(SendPost(url, form, HttpMsgType.PullMsg));
    }

    /// <summary>
    /// 推送数据
    /// </summary>
    public void PushData(List<int> startsList, int currentLevel = 0, int hadOpenLevel = 0, int hadUnlockLevel = 0, Dictionary<EReceiveRewardItem, int> receiveRewardItem = null)
    {
        // Joins the star counts with no separator, so [3,2,0] becomes "320". SendPost reads the
        // reply back one character per entry, so each value must be a single digit to survive the
        // round trip.
        string starts = string.Empty;
        for (int i = 0; i < startsList.Count; i++) {
            starts += startsList[i].ToString();
        }
        Debug.Log("PushData:" + starts + " ,currentLevel:" + currentLevel + "hadOpenLevel:" + hadOpenLevel + ",hadUnlockLevel" + hadUnlockLevel);
        string url = URL_HEADER + "Pet.Update";
        WWWForm form = new WWWForm();
        form.AddField("petid", SingletonMono<PlatformHelper>.Instance.TokenID);
        form.AddField("token", SingletonMono<PlatformHelper>.Instance.Token);
        // 添加
        form.AddField("currentLevel", currentLevel);
        form.AddField("hadUnlockLevel", hadUnlockLevel);
        form.AddField("hadOpenLevel", hadOpenLevel);
        form.AddField("startsNumList", starts);
        // When given, the dictionary must hold all eleven keys read below, because the Dictionary
        // indexer throws KeyNotFoundException for a missing key. Passing null skips these fields
        // entirely.
        if (receiveRewardItem != null) {
            form.AddField("mPowerBun", receiveRewardItem[EReceiveRewardItem.mPowerBun]);
            form.AddField("mPowerStone", receiveRewardItem[EReceiveRewardItem.mPowerStone]);
            form.AddField("mPowerMedic", receiveRewardItem[EReceiveRewardItem.mPowerMedic]);
            form.AddField("mPlayFlower", receiveRewardItem[EReceiveRewardItem.mPlayFlower]);
            form.AddField("mPlaySong", receiveRewardItem[EReceiveRewardItem.mPlaySong]);
            form.AddField("mPlayAlbum", receiveRewardItem[EReceiveRewardItem.mPlayAlbum]);
            form.AddField("mPowerBall", receiveRewardItem[EReceiveRewardItem.mPowerBall]);
            form.AddField("mPowerBottle", receiveRewardItem[EReceiveRewardItem.mPowerBottle]);
            form.AddField("mPowerCrystal", receiveRewardItem[EReceiveRewardItem.mPowerCrystal]);
            form.AddField("mGold", receiveRewardItem[EReceiveRewardItem.gold]);
            form.AddField("mMorale", receiveRewardItem[EReceiveRewardItem.mMorale]);
        }
        StartCoroutine(SendPost(url, form, HttpMsgType.PushMsg));
    }

    private void Update()
    {
        // Counts seconds only while SendPost has a request pending. SendPost clears both the flag
        // and the timer as soon as a response arrives.
        if (isSendPostRequest) {
            sendPostRequestTime += Time.deltaTime;
            // After more than 20 seconds with no reply, the flag is cleared first so the timeout
            // fires only once. RequestAgain then stops the waiting coroutine.
            if (sendPostRequestTime > 20) {
                GameCore.GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.NetWortExceptional, true, null, false, true);
                isSendPostRequest = false;
                sendPostRequestTime = 0;
                RequestAgain(sendPostHttpMsgType);
                Debug.Log("NetworkTimeOutDo");
            }
        }
    }

    /// <summary>
    /// 请求再来
    /// </summary>
    /// <param name="type"></param>
    private void RequestAgain(HttpMsgType type)
    {
        // Stops every coroutine on this component, including a pending SendPost or one of its
        // 5-second waits, so that only the token refresh carries on.
        StopAllCoroutines();
        SingletonMono<PlatformHelper>.Instance.SendRefreshToken();
    }

    /// <summary>
    /// 发送post请求
    /// </summary>
    /// <param name="url"></param>
    /// <param name="form"></param>
    /// <returns></returns>
    private IEnumerator SendPost(string url, WWWForm form, HttpMsgType type)
    {
        // The waiting UI is hidden only on the success path. Failures leave it showing and put up
        // a tip as well.
        GameController<MainUIController>.Instance.ShowWaittingUI(true);

        // With no id or token, nothing is posted. A token tip is shown and RequestAgain runs after
        // 5 seconds.
        if (string.IsNullOrEmpty(SingletonMono<PlatformHelper>.Instance.TokenID) || string.IsNullOrEmpty(SingletonMono<PlatformHelper>.Instance.Token)) {
            Debug.Log("token or id is empty 5 second agian request");
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.TokenExceptional, true, null, false, true);
            yield return new WaitForSeconds(5f);
            RequestAgain(type);
            yield break;
        }

        // Arms the timeout that Update watches and records the type for the retry.
        isSendPostRequest = true;
        sendPostRequestTime = 0;
        sendPostHttpMsgType = type;

        using WWW www = new WWW(url, form);
        Debug.Log("[Http] Req:" + url + " form:" + form);
        yield return www;

        // Reached only if Update has not already timed out and stopped this coroutine.
        isSendPostRequest = false;
        sendPostRequestTime = 0;
        if (!string.IsNullOrEmpty(www.error)) {
            Debug.Log("www.error_5sAgainRequest:" + www.error);
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.NetWortExceptional, true, null, false, true);
            yield return new WaitForSeconds(5f);
            RequestAgain(type);
            yield break;
        }
        wwwText = www.text;

        if (string.IsNullOrEmpty(wwwText)) {
            Debug.Log("wwwText_Empty_5sAgainRequest:" + wwwText);
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.NetWortExceptional, true, null, false, true);
            yield return new WaitForSeconds(5f);
            RequestAgain(type);
            yield break;
        }
        // Only a reply whose first character is an opening brace gets parsed as JSON. A reply
        // starting with '<', for example, takes the retry path.
        if (!wwwText.Substring(0, 1).Contains("{")) {
            Debug.Log("wwwText_Error_5sAgainRequest:" + wwwText);
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.NetWortExceptional, true, null, false, true);
            yield return new WaitForSeconds(5f);
            RequestAgain(type);
            yield break;
        }

        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(wwwText);
        int i;
        // Success needs ret to parse as the integer 200 and data not to serialise as false.
        // Anything else is handled as a token problem.
        bool b = int.TryParse(jsonData["ret"].ToJson(), out i);
        if (b && i == 200 && jsonData["data"].ToJson() != "false") {
            Debug.Log("wwwText_Correct:" + wwwText);
            // The data is parsed twice: once here with LitJson so its keys can be checked, and
            // once with JsonUtility into PlayerInfo on the next line.
            LitJson.JsonData data = LitJson.JsonMapper.ToObject(jsonData["data"].ToJson());
            // 信息
            GameModel<MainUIModel>.Instance.playerInfo = JsonUtility.FromJson<PlayerInfo>(jsonData["data"].ToJson());
            // 数组转换为字符串
            if (data.Keys.Contains("startsNumList")) {
                // startsNumList is read as a digit string. starsNumList is reset to 30 zeros and
                // then filled one digit per entry, so "3210" gives 3,2,1,0 followed by 26 zeros.
                // Characters past the 30th are ignored, and int.Parse throws on any non-digit
                // character.
                string starsNumStr = data["startsNumList"].ToString();
                GameModel<MainUIModel>.Instance.playerInfo.starsNumList.Clear();
                for (int i2 = 0; i2 < 30; i2++) {
                    GameModel<MainUIModel>.Instance.playerInfo.starsNumList.Add(0);
                }
                for (int i3 = 0; i3 < starsNumStr.Length; i3++) {
                    if (i3 >= 30) {
                        break;
                    }
                    GameModel<MainUIModel>.Instance.playerInfo.starsNumList[i3] = int.Parse(starsNumStr[i3].ToString());
                }
            }
            // 处理数据的显示
            GameController<MainUIController>.Instance.ExcuteDataDone();
            // Clears any tip left by an earlier failure, then hides the waiting UI.
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.Default, false, string.Empty, false, true);
            GameController<MainUIController>.Instance.ShowWaittingUI(false);
            // 发送给H5
            SingletonMono<PlatformHelper>.Instance.Send_UpdateRobotData();
        } else {
            // This branch waits 5 seconds and calls RequestAgain, and the coroutine then ends.
            Debug.Log("wwwText_token_exceptional_5sAgainRequest:" + wwwText);
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.TokenExceptional, true, null, false, true);
            yield return new WaitForSeconds(5f);
            RequestAgain(type);
        }
    }
}
