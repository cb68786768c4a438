// Stands in for Unity's UI package part input module: pointer presses, releases and taps on an object.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class StandIn
    {
        /// <summary>
        /// A press on go: IPointerDownHandler.
        /// </summary>
        public static void PointerDown(GameObject go)
        {
            Send<IPointerDownHandler>(go, new PointerEventData(EventSystem.current), (h, d) => h.OnPointerDown(d));
        }

        /// <summary>
        /// A release on go: IPointerUpHandler.
        /// </summary>
        public static void PointerUp(GameObject go)
        {
            Send<IPointerUpHandler>(go, new PointerEventData(EventSystem.current), (h, d) => h.OnPointerUp(d));
        }

        /// <summary>
        /// A tap on go: down, up, then click, with one PointerEventData.
        /// </summary>
        public static void Click(GameObject go)
        {
            PointerEventData data = new PointerEventData(EventSystem.current);
            Send<IPointerDownHandler>(go, data, (h, d) => h.OnPointerDown(d));
            Send<IPointerUpHandler>(go, data, (h, d) => h.OnPointerUp(d));
            Send<IPointerClickHandler>(go, data, (h, d) => h.OnPointerClick(d));
        }

        /// <summary>
        /// As Unity's ExecuteEvents.ExecuteHierarchy: the nearest object from go up its parents
        /// with an enabled handler gets the event on each such handler. Nothing happens when go is
        /// inactive. A handler's exception is logged and the others still run.
        /// </summary>
        private static void Send<T>(GameObject go, PointerEventData data, Action<T, PointerEventData> call) where T : IEventSystemHandler
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T[] handlers = t.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.enabled)).Cast<T>().ToArray();
                if (handlers.Length == 0)
                {
                    continue;
                }
                foreach (T handler in handlers)
                {
                    try
                    {
                        call(handler, data);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                return;
            }
        }
    }
}
