using UnityEngine;

/// <summary>
/// Scales its transform with a two-finger pinch: the local scale is multiplied by the fingers'
/// new distance over their last one (their positions before this frame's move).
/// </summary>
public class ZoomControl : MonoBehaviour
{
    void Update()
    {
        if (Input.touchCount < 2)
        {
            return;
        }
        Touch touch0 = Input.GetTouch(0);
        Touch touch1 = Input.GetTouch(1);
        float lastDistance = Vector2.Distance(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);
        if (lastDistance > 0)
        {
            transform.localScale *= Vector2.Distance(touch0.position, touch1.position) / lastDistance;
        }
    }
}
