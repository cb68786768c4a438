using System.Collections.Generic;

namespace MVC
{
    /// <summary>
    /// Queues the controllers' notifications and hands each, on the next Update, to every
    /// registered view that listens to its Type.
    /// </summary>
    public class DispatcherCenter
    {
        static DispatcherCenter instance;

        List<Notification> notifications = new List<Notification>();
        Dictionary<int, List<View>> viewMapping = new Dictionary<int, List<View>>();

        public static DispatcherCenter GetInstance()
        {
            if (instance == null)
            {
                instance = new DispatcherCenter();
            }
            return instance;
        }

        public void RegisterView(View view)
        {
            int[] ids = view.NotificationList;
            if (ids == null)
            {
                return;
            }
            foreach (int id in ids)
            {
                List<View> views;
                if (!viewMapping.TryGetValue(id, out views))
                {
                    views = new List<View>();
                    viewMapping.Add(id, views);
                }
                if (!views.Contains(view))
                {
                    views.Add(view);
                }
            }
        }

        public void AddNotification(Notification notice)
        {
            notifications.Add(notice);
        }

        /// <summary>
        /// Delivers what was queued before this call; notifications sent by the handlers wait for
        /// the next Update.
        /// </summary>
        public void Update()
        {
            Notification[] queued = notifications.ToArray();
            notifications.Clear();
            foreach (Notification notice in queued)
            {
                List<View> views;
                if (viewMapping.TryGetValue(notice.Type, out views))
                {
                    foreach (View view in views.ToArray())
                    {
                        view.NotificationHandler(notice);
                    }
                }
            }
        }
    }
}
