using UnityEngine;

public class AnimationEventHelper{

    /// <summary>
    /// 动画的结束时间正好是最后一帧的开始，因此事件挂在片段的结束时间上。
    /// </summary>
    public static void AddLastFrameEvent<T> (Animator animator, string aeventMethod) where T: MonoBehaviour{
        // An empty clip name matches no clip, so the event lands on the first clip.
        AddLastFrameEvent<T> (animator, string.Empty, aeventMethod);
    }

    /// <summary>
    /// 动画的结束时间正好是最后一帧的开始，因此事件挂在片段的结束时间上。
    /// 找不到指定名称的片段时使用第一个片段。
    /// </summary>
    public static void AddLastFrameEvent<T> (Animator animator, string clipName, string aeventMethod) where T: MonoBehaviour{
        T aEventBase;
        // The receiver must exist on the Animator's own GameObject, or Unity cannot deliver the
        // event.
        if((aEventBase = animator.gameObject.GetComponent<T>()) == null){
            aEventBase = animator.gameObject.AddComponent<T>();
        }

        AnimationEvent aeventDuation = new AnimationEvent();
        //设置挂载函数
        aeventDuation.functionName = aeventMethod;
        AnimationClip clip = null;
        
        foreach(var item in animator.runtimeAnimatorController.animationClips){
            if(item.name.Equals(clipName)){
                clip = item;
                break;
            }
        }

        if(clip == null){
            // Throws when the controller has no clips.
            clip = animator.runtimeAnimatorController.animationClips[0];
        }
        
        // Events at clip.length fire as the clip ends; a method already there is not added again,
        // since the clip is shared by every object that plays it.
        aeventDuation.time = clip.length;
        foreach(var item in clip.events){
            if(item.functionName == aeventMethod && item.time == clip.length){
                return;
            }
        }
        clip.AddEvent(aeventDuation);
    }
}
