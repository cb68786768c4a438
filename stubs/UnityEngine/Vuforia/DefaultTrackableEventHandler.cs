// Stands in for Vuforia's DefaultTrackableEventHandler and the AR camera that tells it when the image target is found or lost.
using UnityEngine;

/// <summary>
/// Told by the AR camera when its image target is found or lost.
/// </summary>
public class DefaultTrackableEventHandler : MonoBehaviour
{
    public virtual void OnTrackingFound() { }

    public virtual void OnTrackingLost() { }
}

namespace UnityEngine
{
    public static partial class StandIn
    {
        /// <summary>
        /// The AR camera finds the image target: every active handler's object is posed one unit in
        /// front of the main camera, then hears OnTrackingFound.
        /// </summary>
        public static void Track()
        {
            Camera camera = Camera.main;
            foreach (var h in Object.FindObjectsOfType<DefaultTrackableEventHandler>())
                if (h.isActiveAndEnabled)
                {
                    if (camera != null) h.transform.position = camera.transform.position + camera.transform.rotation * Vector3.forward;
                    h.OnTrackingFound();
                }
        }

        /// <summary>
        /// The AR camera loses the image target: every active handler hears OnTrackingLost.
        /// </summary>
        public static void Lost()
        {
            foreach (var h in Object.FindObjectsOfType<DefaultTrackableEventHandler>())
                if (h.isActiveAndEnabled) h.OnTrackingLost();
        }
    }
}
