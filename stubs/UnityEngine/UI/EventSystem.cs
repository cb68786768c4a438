// Stands in for Unity's UI package part UnityEngine.EventSystems: the event system, pointer event data and handlers.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right, Middle }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public InputButton button { get; set; }
    }

    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> s_EventSystems = new List<EventSystem>();

        /// <summary>
        /// The last enabled EventSystem, or null when none is enabled.
        /// </summary>
        public static EventSystem current
        {
            get { return s_EventSystems.Count > 0 ? s_EventSystems[s_EventSystems.Count - 1] : null; }
        }

        /// <summary>
        /// No pointer is ever over the UI here: touches reach the game.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }

        void OnEnable()
        {
            s_EventSystems.Add(this);
        }

        void OnDisable()
        {
            s_EventSystems.Remove(this);
        }
    }
}
