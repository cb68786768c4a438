/*
 * Prepares the AR scene. Awake stops the normal background music and hands this camera to the
 * controller. It then loads the stage model chosen by AREarthModel.currentState, places it under
 * the target transform and adds the rotate and zoom components. The model stays hidden until an
 * image is found. Start then shows the AR UI and closes the loading screen.
 */
using UnityEngine;
using GameCore;

public class AREarthMgr : MonoBehaviour
{
    public Transform objectTarget;//场景中放生模型的位置
    public Camera camera;  //屏幕交互所使用的相机

    void Awake()
    {
        //关闭正常游戏的背景音乐
        SingletonMono<AudioController>.Instance.BGMStop();
        //把唯一标示的相机放在控制器里面
        GameController<AREarthController>.Instance.objCamera = camera;
        Debug.Log("AREarthModel.Instance.currentState" + AREarthModel.Instance.currentState);
        //加载模型，做为imagetarget的子节点
        GameController<AREarthController>.Instance.objectTarget = ResHelper.LoadPrefab("Models/AREarth/stage_0" + AREarthModel.Instance.currentState, false, true);
        GameController<AREarthController>.Instance.objectTarget.transform.SetParent(objectTarget);
        // The model sits at the target's own origin. Because of the parenting above, the 0.01
        // scale on the next line is relative to that parent.
        GameController<AREarthController>.Instance.objectTarget.transform.localPosition = Vector3.zero;
        GameController<AREarthController>.Instance.objectTarget.transform.localScale=new Vector3(0.01f,0.01f,0.01f);
        //增加模型的AR交互的组件
        GameController<AREarthController>.Instance.objectTarget.AddComponent<AREarthModelController>();
        //增加球体碰撞体，用于检测旋转输入
        GameController<AREarthController>.Instance.objectTarget.AddComponent<SphereCollider>().radius=13;
        //增加脚本，用于模型的缩放
        GameController<AREarthController>.Instance.objectTarget.AddComponent<ZoomControl>();
        //初始的时候不显示，当扫描到图片的时候显示
        GameController<AREarthController>.Instance.objectTarget.SetActive(false);
        
    }
    // Use this for initialization
    void Start()
    {
        //显示AR界面UI
        
        GameController<AREarthController>.Instance.CreatAREarthUI();
        //关闭加载界面
        GameController<LoadingController>.Instance.Show(false);
        
    }
    // Update is called once per frame
    void Update()
    {

    }
}
