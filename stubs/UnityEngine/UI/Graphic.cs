// Stands in for Unity's UI package part Graphic: Graphic, MaskableGraphic, Text and Image.
using System;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    /// <summary>
    /// Text metrics: a character is fontSize x 0.5 wide and a line fontSize x 1.2 high.
    /// </summary>
    public class Text : MaskableGraphic
    {
        private string m_Text = string.Empty;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }

        public int fontSize { get; set; } = 14;

        /// <summary>
        /// The width of the longest line, without wrapping.
        /// </summary>
        public virtual float preferredWidth
        {
            get { return m_Text.Split('\n').Max(line => line.Length) * CharWidth; }
        }

        /// <summary>
        /// The height of the lines once wrapped at the rect's width.
        /// </summary>
        public virtual float preferredHeight
        {
            get { return LineCount(((RectTransform)transform).rect.width) * fontSize * 1.2f; }
        }

        private float CharWidth
        {
            get { return fontSize * 0.5f; }
        }

        private int LineCount(float width)
        {
            if (m_Text.Length == 0)
            {
                return 0;
            }
            // Whole characters only: a line holds as many as fit in the width, at least one.
            int perLine = Math.Max(1, (int)(width / CharWidth));
            return m_Text.Split('\n').Sum(line => Math.Max(1, (line.Length + perLine - 1) / perLine));
        }
    }

    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1;

        public Sprite sprite { get; set; }

        /// <summary>
        /// Nothing is drawn; kept for whoever reads it.
        /// </summary>
        public bool preserveAspect { get; set; }

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Math.Clamp(value, 0f, 1f); }
        }

        /// <summary>
        /// Sizes the rect to the sprite's pixel size (anchors collapsed to anchorMin); no sprite, no change.
        /// </summary>
        public void SetNativeSize()
        {
            if (sprite == null)
            {
                return;
            }
            RectTransform rt = (RectTransform)transform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }
}
