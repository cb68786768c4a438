/*
 * Keeps the AR scene's model and camera for other scripts to read, creates and registers the AR
 * view once, shows it, and passes tip toggles on to it.
 */
using GameCore;
using UnityEngine;

public class AREarthController : GameController<AREarthController>
{
    private static TextFile textFile = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);

    public GameObject objectTarget;
    public Camera objCamera;
    //视图
    AREarthView arEarthView;
    //创建UI界面
    public void CreatAREarthUI()
    {
        if (arEarthView == null)
        {
            arEarthView = new AREarthView();
            MVC.MVCFacade.Instance.RegisterView(arEarthView);
        }
        arEarthView.Show(false, false, 10);
    }
    //切换显示关卡目标提示
    public void ShowTip(bool show)
    {
        // CreatAREarthUI must run first, because the view is only created there.
        arEarthView.ShowTip(show);
    }
}
