/*
 * Generic base for controllers, each created lazily as one instance per type argument. They
 * forward protocol messages to SocketManager and turn button clicks into notifications.
 */
namespace GameCore
{
    //游戏控制器  核心机制控制器
    public abstract class GameController<T> : MVC.Controller where T : new()
    {
        private static Debuger logger = DebugerHelper.GetLogger("GameController");
        private static T instance;

        protected GameController()
        {
        }

        public static T Instance
        {
            get
            {
                // Created on first access with new T(), so T needs a public parameterless
                // constructor; each closed type such as GameController<X> keeps its own instance.
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }

        public void SendProto(Net.IProto proto)
        {
            SocketManager.Instance.SendProto(proto);
        }

        public void SendFightProto(Net.IProto proto)
        {
            SocketManager.Instance.SendFightProto(proto);
        }
        /// <summary>
        /// 一个button的点击发送啥事件
        /// </summary>
        /// <param name="btn"></param>
        /// <param name="eUIEvent"></param>
        /// <param name="content"></param>
        public void AddUIEventListener(UnityEngine.UI.Button btn, Notifications.EUIEventID eUIEvent, object content = null)
        {
            // The lambda captures eUIEvent and content, so every click sends the same
            // notification; calling this twice on one button sends it twice per click.
            btn.onClick.AddListener(() =>
            {
                SendNotification((int)eUIEvent, content);
            });

        }
        /// <summary>
        /// 显示遮盖UI
        /// </summary>
        public void ShowMask()
        {

        }
    }
}
