/*
 * Sizes a Text to its content with a width limit of 680 and can resize a surrounding frame to
 * match, using ContentImmediate to force layout within the call. Two private helpers parse "x;y"
 * strings into a position or a scale.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ContentSizeAspect : MonoBehaviour
{
    private RectTransform textRectTransform;

    public void SetRectTransformTextSize(Text text, string size, RectTransform rect = null, float borderWidth = 0, float borderHeight = 0)
    {
        // size must be an integer string such as "24"; int.Parse throws otherwise.
        text.fontSize = int.Parse(size);

        textRectTransform = text.GetComponent<RectTransform>();

        // The Text object must already carry a ContentSizeFitter, which these lines reconfigure.
        text.gameObject.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
        text.gameObject.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;

        ContentImmediate contentImmediate = text.GetComponent<ContentImmediate>();
        if (contentImmediate == null)
        {
            contentImmediate = text.gameObject.AddComponent<ContentImmediate>();
        }
        contentImmediate.GetPreferredSize();
        // For text wider than 680 units, the width is fixed at 680 and only the height follows
        // content, so the text wraps; the 100 height is replaced by vertical fitting on the next
        // rebuild.
        if (text.preferredWidth > 680)
        {
            text.gameObject.GetComponent<ContentSizeFitter>().horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
            textRectTransform.sizeDelta = new Vector2(680, 100);
            text.gameObject.GetComponent<ContentSizeFitter>().verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }
        contentImmediate.GetPreferredSize();

        if (rect != null)
        {
            // The frame is the text size plus borders: 680x120 text with borders 40 and 20 gives
            // 720x140.
            rect.sizeDelta = new Vector2(textRectTransform.sizeDelta.x + borderWidth, textRectTransform.sizeDelta.y + borderHeight);
        }
    }

    /// <summary>
    /// 设置位置，方便游戏内后台设置
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="pos"></param>
    private void SetRectTransformPos(RectTransform rect, string pos)
    {
        if (pos != null && pos != string.Empty)
        {
            string[] posArray = pos.Split(';');
            // Expects "x;y", so "10;-20" sets anchoredPosition to (10,-20).
            rect.anchoredPosition = new Vector2(float.Parse(posArray[0]), float.Parse(posArray[1]));
        }
    }
    /// <summary>
    /// 设置缩放，方便游戏内后台设置
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="scale"></param>
    private void SetRectTransformScale(RectTransform rect, string scale)
    {
        if (!string.IsNullOrEmpty(scale))
        {
            string[] scaleArray = scale.Split(';');
            // "1.5;2" becomes scale (1.5, 2, 1); z stays 1.
            rect.localScale = new Vector3(float.Parse(scaleArray[0]), float.Parse(scaleArray[1]), 1);
        }
    }
}
