// Stands in for Unity's UI package part Controls: Button, Slider and InputField.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : UIBehaviour, IPointerClickHandler
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
        }

        /// <summary>
        /// A left click invokes onClick while the button and its object are enabled.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !enabled || !gameObject.activeInHierarchy)
            {
                return;
            }
            m_OnClick.Invoke();
        }
    }

    public class Slider : UIBehaviour
    {
        private float m_Value;

        /// <summary>
        /// Clamped to the default range 0..1.
        /// </summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Min(Math.Max(value, 0f), 1f); }
        }
    }

    public class InputField : UIBehaviour
    {
        private string m_Text = string.Empty;

        public Text textComponent;
        public Graphic placeholder;

        /// <summary>
        /// Also shows the text in textComponent; the placeholder shows only while the text is empty.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                if (textComponent != null)
                {
                    textComponent.text = m_Text;
                }
                if (placeholder != null)
                {
                    placeholder.enabled = m_Text.Length == 0;
                }
            }
        }
    }
}
