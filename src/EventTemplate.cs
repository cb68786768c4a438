/*
 * Counts calls to ClipEvent and passes the running count to every handler combined through
 * AddEvent.
 */
using UnityEngine;

public class EventTemplate : MonoBehaviour{

    private int time;
    private ClipEventHandle clipEventHandle;

    public void AddEvent(ClipEventHandle clipEvent){
        this.clipEventHandle += clipEvent;
    }

    /// <summary>
    /// 放在 AnimationEvent 中动画播放时会自动调用的函数
    /// </summary>
    public void ClipEvent(){
        // Incremented before handlers run, so the first call passes 1.
        time++;
        if(clipEventHandle != null){
            clipEventHandle(time);
        }
    }
}
