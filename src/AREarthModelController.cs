/*
 * Applies touch input to the AR model every frame. With one finger, it rotates this component's
 * own transform around world axes. With two fingers that both move, it moves obj to the screen
 * midpoint between them at obj's current depth. Start reads obj and objCamera from
 * AREarthController, so the controller must already hold them when this component starts.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class AREarthModelController : MonoBehaviour
{
    public Transform obj;  //获取的模型对应的transform
    public Camera objCamera;

    bool isPointDown;
    private Vector3 startPosition;
    private Vector3 lastPosition;
    private Vector3 offset;
    private Vector3 deltaPos;

    // Use this for initialization
    void Start()
    {
        obj = GameCore.GameController<AREarthController>.Instance.objectTarget.transform;
        objCamera = GameCore.GameController<AREarthController>.Instance.objCamera;
    }

    // Update is called once per frame
    void Update()
    {
        #region 旋转系统
        if (Input.touchCount == 1 && obj != null)
        {
            Touch touch = Input.GetTouch(0);

            // Touches that land on a UI element are ignored, so pressing a button does not also
            // spin the model.
            if (EventSystem.current.IsPointerOverGameObject(touch.fingerId))
            {
                return;
            }
            //获取触点动态距离
            deltaPos = touch.deltaPosition;

            #region  func2以物体本身中心为为中心进行旋转
            // Example: a 10 pixel drag to the right gives Vector3.down * -0.25 * 10 = (0, 2.5, 0),
            // which is a 2.5 degree turn around world up.
            transform.Rotate(Vector3.down * -0.25f * deltaPos.x, Space.World);
            transform.Rotate(Vector3.right * -0.25f * deltaPos.y, Space.World);
            #endregion
        }
        #endregion

        #region 平移系统
        if (Input.touchCount > 1 && obj != null)//手指数大于1
        {
            Vector2 screenPos;
            // Only z is used from this point. It is the model's depth as seen by Camera.main.
            Vector3 targetPos = Camera.main.WorldToScreenPoint(obj.position);
            Touch tch0 = Input.GetTouch(0);//第一个触点
            Touch tch1 = Input.GetTouch(1);//第二个触点
            screenPos = new Vector2((tch0.position.x + tch1.position.x) * 0.5f, (tch0.position.y + tch1.position.y) * 0.5f);
            if (tch0.phase == TouchPhase.Moved && tch1.phase == TouchPhase.Moved)//两指同时移动
            {
                // The old depth is reused, so only the screen x and y follow the fingers. The
                // model slides without moving nearer or farther.
                obj.position = objCamera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, targetPos.z));
            }
        }
        #endregion
    }
}
