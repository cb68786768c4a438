/*
 * Moves the cloud background in parallax with the scrolling map. Each frame its x is set to
 * (content x + 4415) × 0.12 and its y to 0; for example, a content x of -1000 gives 409.8.
 */
using UnityEngine;

/// <summary>
/// 云朵背景
/// </summary>
public class ImageBgCloud : MonoBehaviour
{

    /// <summary>
    /// 地图画布
    /// </summary>
    public RectTransform contentRectTransform;

    /// <summary>
    /// 云朵背景
    /// </summary>
    private RectTransform rectTransform;
    private float oldX;
    private float offsetX;
    private float newX;

    void Start ()
    {
        rectTransform = transform.GetComponent<RectTransform>();
        oldX = contentRectTransform.anchoredPosition.x;
    }

    void Update () {
        newX = contentRectTransform.anchoredPosition.x + 4415;
        offsetX = contentRectTransform.anchoredPosition.x - oldX;
        rectTransform.anchoredPosition = new Vector2(newX * 0.12f, 0);
    }
}
