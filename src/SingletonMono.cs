using UnityEngine;


public partial class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>
{
    static T instance { get { return _instance; } set { _instance = value; } }

    /// <summary>
    /// Subclasses can override which object is registered as the instance.
    /// </summary>
    protected virtual T thisInstance { get { return (T)this; } }

    /// <summary>
    /// Created on first access, on a new object that survives scene loads.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (null == instance)
            {
                GameObject goInstance = new GameObject(typeof(T).Name);
                instance = goInstance.AddComponent<T>();
                DontDestroyOnLoad(goInstance);
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        // The first Awake claims the instance, also inside the AddComponent of Instance.
        if (instance == null) instance = thisInstance;
        if (object.ReferenceEquals(thisInstance, instance))
            return;

        // A duplicate alone on its object (nothing but its Transform) takes the object with it.
        if (GetComponents<Component>().Length == 2)
        {
            Destroy(gameObject);
            return;
        }

        Destroy(this);
    }

    protected virtual void OnDestroy()
    {
        // Only the registered instance clears the reference, so destroying a duplicate leaves it
        // intact.
        if (object.ReferenceEquals(thisInstance, instance) == false)
            return;

        instance = null;
    }
}
