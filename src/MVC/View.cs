namespace MVC
{
    /// <summary>
    /// Base of the views. A registered view gets every notification whose Type is in its
    /// NotificationList, read once at registration (null registers nothing).
    /// </summary>
    public abstract class View
    {
        public abstract int[] NotificationList { get; }

        public abstract void NotificationHandler(Notification notice);

        public virtual void OnRemoveCanvas()
        {
        }

        public virtual void OnRemove(bool isDestroy)
        {
        }

        protected static void Destroy(UnityEngine.Object obj)
        {
            UnityEngine.Object.Destroy(obj);
        }
    }
}
