/*
 * Reads touch gestures on this object every frame. One finger rotates it. Two or more fingers
 * pinch-scale it between 0.05 and 0.2, and also drag it when the fingers move the same way.
 * Touches over UI are ignored. The previous pair of touches is kept in fields between frames so
 * that the change in pinch distance can be measured.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AREarthModelEntry : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 lastPosition;
    private Vector3 offset;

    bool isPointDown;

    Touch touch;
    Touch touch2;
    Touch oldTouch;
    Touch oldTouch2;
    Vector2 deltaPos;
    Vector2 deltaPos2;

    float oldDistance;
    float newDistance;
    float offsetDistance;
    float scaleFactor;

    Vector3 localScale;
    Vector3 newScale;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }
        if (Input.touchCount == 1)
        {
            touch = Input.GetTouch(0);

            // A single finger that rests on a UI element leaves the model alone.
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                return;
            }

            deltaPos = touch.deltaPosition;
            // The sign is the opposite of AREarthModelController: 10 pixels to the right gives (0,
            // -2.5, 0) degrees around world up.
            transform.Rotate(Vector3.down * 0.25f * deltaPos.x, Space.World);
            transform.Rotate(Vector3.right * 0.25f * deltaPos.y, Space.World);
        }
        else if (Input.touchCount >= 2)
        {
            touch = Input.GetTouch(0);
            touch2 = Input.GetTouch(1);

            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId)
                || EventSystem.current.IsPointerOverGameObject(touch2.fingerId))
            {
                return;
            }

            // When the second finger first lands there is no earlier pair to compare with. This
            // frame only records the baseline, so the pinch is never measured against stale
            // touches.
            if (touch2.phase == TouchPhase.Began)
            {
                oldTouch = touch;
                oldTouch2 = touch2;
                return;
            }

            oldDistance = Vector2.Distance(oldTouch.position, oldTouch2.position);
            newDistance = Vector2.Distance(touch.position, touch2.position);
            offsetDistance = newDistance - oldDistance;
            // Example: fingers 300 pixels apart last frame and 350 now give offsetDistance 50 and
            // scaleFactor 0.1. That value is added to every axis.
            scaleFactor = offsetDistance / 500;

            localScale = transform.localScale;
            newScale = new Vector3(localScale.x + scaleFactor, localScale.y + scaleFactor, localScale.z + scaleFactor);

            // If any axis would leave the 0.05 to 0.2 range, the whole step is dropped rather than
            // clamped. At scale 0.15, the 0.1 step above is rejected and the scale stays put.
            if (newScale.x >= 0.05f && newScale.y >= 0.05f && newScale.z >= 0.05f
                && newScale.x <= 0.2f && newScale.y <= 0.2f && newScale.z <= 0.2f)
            {
                transform.localScale = newScale;
            }

            // The test passes when either axis agrees. A pinch along x with a shared y motion
            // therefore also moves the object.
            if (IsSameDirection(touch.deltaPosition, touch2.deltaPosition))
            {
                // The smaller delta is taken on each axis. For x deltas of 6 and 4, dX is 4, which
                // becomes 4/334 world units.
                float dX = (touch.deltaPosition.x >= touch2.deltaPosition.x)
                    ? touch2.deltaPosition.x
                    : touch.deltaPosition.x;
                float dY = (touch.deltaPosition.y >= touch2.deltaPosition.y)
                    ? touch2.deltaPosition.y
                    : touch.deltaPosition.y;

                transform.Translate(dX / 334, dY / 334, 0, Space.World);
            }


            // Saved as the baseline for the next frame's distance comparison.
            oldTouch = touch;
            oldTouch2 = touch2;
        }
    }

    /// <summary>
    /// Returns true when both x deltas are negative or both positive, or when both y deltas are
    /// positive or both negative.
    /// </summary>
    public static bool IsSameDirection(Vector2 v1, Vector2 v2)
    {
        //平移（四象限）          
        if ((v1.x < 0 && v2.x < 0) ||
            (v1.x > 0 && v2.x > 0) || (v1.y < 0 && v2.y < 0) ||
            (v1.y > 0 && v2.y > 0))
        {
            return true;
        }
        return false;
    }
}
