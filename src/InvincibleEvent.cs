/*
 * Turns a press on this object into a long-press toggle. Pointer down starts a coroutine that adds
 * frame time to timeCount, and a press lasting 10 seconds shows or hides invincibleModelGo.
 * Releasing earlier sets isUp, which ends the coroutine on its next frame, and resets the count to
 * zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// 无敌事件
/// </summary>
public class InvincibleEvent : MonoBehaviour {

    public GameObject invincibleModelGo;

    private InvincibleModel invincibleModel;

    private bool isUp;

    private float timeCount;

    void Start ()
    {
        EventTriggerListener.GetListener(this.gameObject).onPointerDown += OnClickDown;
        EventTriggerListener.GetListener(this.gameObject).onPointerUp += OnClickUp;
        invincibleModel = invincibleModelGo.GetComponent<InvincibleModel>();
    }

    void OnClickDown(GameObject go)
    {
        Debug.Log("OnClickDown");
        isUp = false;
        StartCoroutine(grow());
    }

    void OnClickUp(GameObject go)
    {
        Debug.Log("OnClickUP");
        isUp = true;
        timeCount = 0;
    }

    private IEnumerator grow()
    {
        while (true) {
            if (isUp) {
                break;
            } else {
                timeCount += Time.deltaTime;
                if (timeCount >= 10) {
                    isUp = true;
                    invincibleModelGo.SetActive(!invincibleModelGo.activeSelf);
                    break;
                }
            }
            yield return null;
        }
    }
}
