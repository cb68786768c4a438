// Stands in for Unity's UI package part Layout: ContentSizeFitter, LayoutRebuilder and LayoutUtility.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Sets the rect's sizeDelta on each fitted axis to the min or preferred size of its layout
    /// elements, at each layout pass (every frame, or LayoutRebuilder.ForceRebuildLayoutImmediate).
    /// </summary>
    public class ContentSizeFitter : UIBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }

        public FitMode horizontalFit;
        public FitMode verticalFit;

        // Unity's layout pass before drawing: widths first, then heights.
        void LateUpdate()
        {
            SetLayout(0);
            SetLayout(1);
        }

        internal void SetLayout(int axis)
        {
            FitMode fit = axis == 0 ? horizontalFit : verticalFit;
            if (fit == FitMode.Unconstrained)
            {
                return;
            }
            RectTransform rt = (RectTransform)transform;
            float size = fit == FitMode.MinSize ? LayoutUtility.GetMinSize(rt, axis) : LayoutUtility.GetPreferredSize(rt, axis);
            rt.sizeDelta = axis == 0 ? new Vector2(size, rt.sizeDelta.y) : new Vector2(rt.sizeDelta.x, size);
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Fits every enabled ContentSizeFitter in the active part of the hierarchy under
        /// layoutRoot now, parents before children: all widths, then all heights, so a text
        /// wraps at its new width.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            SetLayout(layoutRoot, 0);
            SetLayout(layoutRoot, 1);
        }

        private static void SetLayout(Transform t, int axis)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (ContentSizeFitter fitter in t.GetComponents<ContentSizeFitter>())
            {
                if (fitter.enabled)
                {
                    fitter.SetLayout(axis);
                }
            }
            for (int i = 0; i < t.childCount; i++)
            {
                SetLayout(t.GetChild(i), axis);
            }
        }
    }

    /// <summary>
    /// Sizes over the enabled layout elements on a rect. Text is the layout element here: its
    /// min size is 0 and its preferred size follows the text metrics.
    /// </summary>
    public static class LayoutUtility
    {
        /// <summary>
        /// Axis 0 is the width and axis 1 the height.
        /// </summary>
        public static float GetMinSize(RectTransform rect, int axis)
        {
            return 0;
        }

        /// <summary>
        /// The largest preferred size of the enabled Texts, at least the min size; 0 without one.
        /// </summary>
        public static float GetPreferredSize(RectTransform rect, int axis)
        {
            float size = GetMinSize(rect, axis);
            foreach (Text text in rect.GetComponents<Text>())
            {
                if (text.enabled && text.gameObject.activeInHierarchy)
                {
                    size = Math.Max(size, axis == 0 ? text.preferredWidth : text.preferredHeight);
                }
            }
            return size;
        }
    }
}
