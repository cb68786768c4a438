namespace MVC
{
    /// <summary>
    /// Base of the controllers. Notifications are only queued here; DispatcherCenter delivers them
    /// on its next Update.
    /// </summary>
    public abstract class Controller
    {
        public void SendNotification(int type, object body = null)
        {
            DispatcherCenter.GetInstance().AddNotification(new Notification(type, body));
        }
    }
}
