/*
 * Spins the object around its local up axis every frame. While the pointer is over its collider
 * and a finger touches the screen, one-finger drags turn it around world axes instead.
 */
using UnityEngine;

public class RotateYandZ : MonoBehaviour {

    /// <summary>
    /// The mouse callbacks below set this flag, so they need a collider on this object.
    /// </summary>
    bool check;
   private void Update()
    {

        if (Input.touchCount > 0&&check)
        {

            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                Vector2 deltaPos = touch.deltaPosition;
                transform.Rotate(Vector3.down * deltaPos.x, Space.World);
                transform.Rotate(Vector3.right * deltaPos.y, Space.World);
            }

        }
        else
        {
            // Turns 2 degrees per frame, so the spin speed depends on the frame rate.
            transform.Rotate(Vector3.up * -2);
        }
        
    }
    private void OnMouseExit()
    {
        check = false;
    }
    private void OnMouseOver()
    {
        check = true;
    }
}
