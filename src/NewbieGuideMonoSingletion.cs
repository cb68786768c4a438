/*
 * MonoBehaviour singleton base. Awake records the component as the instance and OnDestroy clears
 * it, so Instance is null before Awake and after destruction.
 */
using UnityEngine;

public abstract class NewbieGuideMonoSingletion<T> : MonoBehaviour where T : NewbieGuideMonoSingletion<T>
{
    static T instance;

    protected NewbieGuideMonoSingletion() { }

    public static T Instance {
        get {
            return instance;
        }
    }

    protected virtual void Awake() {
        instance = (T)this;
    }

    protected virtual void OnDestroy() {
        instance = null;
    }
}
