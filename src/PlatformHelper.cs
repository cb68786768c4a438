/*
 * Connects the game to the Android host activity. The currentActivity of
 * com.unity3d.player.UnityPlayer is looked up once and cached, then named Java methods are invoked
 * on it through the Call helpers. The token properties ask Java again on every read, turn a null
 * or empty result into an empty string and remove spaces. BackMain and Send_GoToLevel first stop
 * coroutines, clear MainUIController.hadCheckNewbie and stop the background music, and only then
 * call Java. InitData and Receive_EndLevel start the background music again and pass control to
 * MainUIController.
 */
using UnityEngine;



public class PlatformHelper : SingletonMono<PlatformHelper>
{
    AndroidJavaClass jc;

    AndroidJavaObject jo;

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "iOS_BackMain")]
    private static extern void iOS_BackMain();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "iOS_GetPetID")]
    private static extern string iOS_GetPetID();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "iOS_GetToken")]
    private static extern string iOS_GetToken();

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "iOS_GoToLevel")]
    private static extern void iOS_GoToLevel(string msg);

    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "iOS_UpdateRobotData")]
    private static extern void iOS_UpdateRobotData();

    string tokenId = "149";

    string token = "TOKEN_PLACEHOLDER";

    public string TokenID
    {
        // Each read calls getPetid and overwrites tokenId, so the initial field value is replaced
        // on the first read.
        get
        {
            tokenId = Call<string>("getPetid");
            if (string.IsNullOrEmpty(tokenId))
            {
                tokenId = string.Empty;
            }
            ArithmeticHelper.Instance.FilterStringAllSpace(ref tokenId);
            Debug.LogWarning("TokenID:" + tokenId);
            return tokenId;
        }
    }

    public string Token
    {
        get
        {
            token = Call<string>("getToken");
            if (string.IsNullOrEmpty(token))
            {
                token = string.Empty;
            }
            ArithmeticHelper.Instance.FilterStringAllSpace(ref token);
            Debug.LogWarning("Token:" + token);
            return token;
        }
    }

    public AndroidJavaObject JavaObject
    {
        get
        {
            // The Java lookup runs only while jo is null, and later calls reuse the cached object.
            if (jo == null)
            {
                jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            return jo;
        }
    }

    public void Call(string functionName, params object[] param)
    {
        Debug.LogWarning("function:" + functionName);
        JavaObject.Call(functionName, param);
    }

    public T Call<T>(string functionName, params object[] param)
    {
        Debug.LogWarning("function:" + functionName);

        return JavaObject.Call<T>(functionName, param);
    }

    public void CallStatic(string functionName, params object[] param)
    {
        JavaObject.CallStatic(functionName, param);
    }

    public T CallStatic<T>(string functionName, params object[] param)
    {
        return JavaObject.CallStatic<T>(functionName, param);

    }

    public void HideAndroidSplash()
    {
        Debug.Log("HideAndroidSplash");

        Call("hideSplash");
    }

    public void SendRefreshToken()
    {
        Debug.Log("SendRefreshToken");
        Call("refreshToken");
    }

    public void SendRefreshRobotData()
    {
        Debug.Log("RefreshRobotData");
        Call("refreshRobotData");
    }

    public void InitData(string msg = null)
    {
        SingletonMono<AudioController>.Instance.BGMPlay(EAudioClipID.Bg, 1f);
        GameCore.GameController<MainUIController>.Instance.InitData();
    }

    public void BackMain()
    {
        // Coroutines, the newbie flag and the music are all reset before the Java call that leaves
        // this screen.
        StopAllCoroutines();
        GameCore.GameController<MainUIController>.Instance.hadCheckNewbie = false;

        SingletonMono<AudioController>.Instance.BGMStop();

        Debug.Log("BackToMain");
        Call("android_BackMain");
    }

    public void Send_GoToLevel(string msg)
    {
        StopAllCoroutines();
        GameCore.GameController<MainUIController>.Instance.hadCheckNewbie = false;

        SingletonMono<AudioController>.Instance.BGMStop();

        Debug.Log("Send_GoToLevel:" + msg);
        Call("android_GoToLevel", msg);
    }


    public void Send_UpdateRobotData()
    {
        Call("android_UpdateRobotData");
    }

    public void Receive_EndLevel(string msg)
    {
        Debug.Log("Receive_EndLevel:" + msg);
        // The message is forwarded first, and then the background music restarts.
        GameCore.GameController<MainUIController>.Instance.Receive_EndLevel(msg);
        SingletonMono<AudioController>.Instance.BGMPlay(EAudioClipID.Bg, 1f);

    }


}
