/*
 * Starts the main UI scene: it hides the loading screen, shows a network tip when
 * HttpsController.CheckNetwork is true, and builds the menu. Only when the controller's flag marks
 * an arrival from another Unity scene does it start the background music and
 * PlatformHelper.InitData. It then clears the flag so a later Start skips that setup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameCore;

public class MainUISceneMgr : MonoBehaviour
{
    //逻辑
    #region 逻辑和数据
    static TextFile textFile = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);
    #endregion

    #region Unity回调
    Animation anim;
    AnimationState animState;
    #endregion

    #region Unity回调
    void Start() {
        GameController<LoadingController>.Instance.Show(false);//隐藏等待界面
        //CAS信息未获得-只有dll传参数才用到，这里无法判断用户是否获得手机网络，改用HttpsController
        if (SingletonMono<HttpsController>.Instance.CheckNetwork)
        {
            GameController<MainUIController>.Instance.ShowTipUIView(EShowTipType.NetWortExceptional, true, string.Empty, true, true);//不显示背后黑色背景
        }

        GameController<MainUIController>.Instance.CreatMenuUI();

        //判断是否从Unity场景跳转到展示UI场景，是再初始化
        if (GameController<MainUIController>.Instance.isUnitySceneToMainUIScene) {
            SingletonMono<AudioController>.Instance.BGMPlay(EAudioClipID.Bg, 1.0f);
            //dll注入先初始化，调用InitData（）方法获取玩家数据
            SingletonMono<PlatformHelper>.Instance.InitData();//！统计初始化
            GameController<MainUIController>.Instance.isUnitySceneToMainUIScene = false;
        }
    }

    void Update()
    {
        
    }
    #endregion

  
}
