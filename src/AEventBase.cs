using UnityEngine;

/// <summary>
/// Receiver of the clip events that ClipEventTest adds through AnimationEventHelper.
/// </summary>
public class AEventBase : MonoBehaviour
{
    void printTime()
    {
        Debug.Log("printTime:" + Time.time);
    }

    void haha()
    {
        Debug.Log("haha");
    }
}
