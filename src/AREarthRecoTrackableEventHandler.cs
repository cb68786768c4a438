/*
 * Handles image tracking for the AR model. The first time the image is found, it restarts the
 * model's activation, detaches the model from its parent and turns it toward the AR camera. It
 * also hides the tip, starts the AR background sound and switches off this handler's GameObject.
 * isFound limits this to one time. Losing tracking only writes a log line.
 */
using GameCore;
using UnityEngine;

public class AREarthRecoTrackableEventHandler : DefaultTrackableEventHandler
{
    #region PRIVATE_MEMBER_VARIABLES
    private bool isFound;
    private bool isLost;
    #endregion

    #region UNITY_MONOBEHAVIOUR_METHODS
    public override void OnTrackingFound()
    {
        Debug.Log("OnTrackingFound");
        if (GameController<AREarthController>.Instance.objectTarget != null && !isFound)
        {
            // Turning the model off and then on makes it go through activation, even if it was
            // already active.
            GameController<AREarthController>.Instance.objectTarget.SetActive(false);
            GameController<AREarthController>.Instance.objectTarget.SetActive(true);

            // With no parent, the model keeps its world place whatever later happens to its former
            // parent.
            GameController<AREarthController>.Instance.objectTarget.transform.parent = null;//把模型物体拿出来
            GameController<AREarthController>.Instance.objectTarget.transform.LookAt(GameController<AREarthController>.Instance.objCamera.transform);//防止物体绕Y轴旋转时，倾斜，永远朝向相机
            GameController<AREarthController>.Instance.ShowTip(false);
            isFound = true;
            SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.BG, EAudioClipID.ARBg, 1f);
            this.gameObject.SetActive(false);
        }
    }

    public override void OnTrackingLost()
    {
        Debug.Log("OnTrackingLost");
    }
    #endregion
}
