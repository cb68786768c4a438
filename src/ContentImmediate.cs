/*
 * Reports the size a ContentSizeFitter would give this object within the same call. It forces an
 * immediate layout rebuild instead of waiting for the next layout pass.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(ContentSizeFitter))]
public class ContentImmediate : MonoBehaviour
{

    private RectTransform m_RectTransform;
    private ContentSizeFitter m_ContentSizeFitter;
    private RectTransform rectTransform
    {
        get
        {
            if (this.m_RectTransform == null)
            {
                this.m_RectTransform = GetComponent<RectTransform>();
            }
            return this.m_RectTransform;
        }
    }
    private ContentSizeFitter contentSizeFitter
    {
        get
        {
            if (this.m_ContentSizeFitter == null)
            {
                this.m_ContentSizeFitter = GetComponent<ContentSizeFitter>();
            }
            return this.m_ContentSizeFitter;
        }
    }
    public Vector2 GetPreferredSize()
    {
        LayoutRebuilder.ForceRebuildLayoutImmediate(this.rectTransform);
        // Axis 0 is horizontal and axis 1 vertical, and each axis uses its own fit mode from the
        // fitter.
        return new Vector2(this.HandleSelfFittingAlongAxis(0), this.HandleSelfFittingAlongAxis(1));
    }

    private float HandleSelfFittingAlongAxis(int axis)
    {
        ContentSizeFitter.FitMode fitMode = ((axis != 0) ? this.contentSizeFitter.verticalFit : this.contentSizeFitter.horizontalFit);
        // MinSize fitting reports the layout minimum; PreferredSize and Unconstrained both fall
        // through to the preferred size.
        if (fitMode == ContentSizeFitter.FitMode.MinSize)
        {
            return LayoutUtility.GetMinSize(this.rectTransform, axis);
        }
        return LayoutUtility.GetPreferredSize(this.rectTransform, axis);
    }
}
