/*
 * Swaps a UI image's sprite while a pointer presses this element: the press sprite on down, the
 * normal sprite on up. image, normalSprite and pressSprite need to be set before the first press.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ButtonState : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Image image;                  //按钮图片
    public Sprite normalSprite;          //常态图片
    public Sprite pressSprite;           //按下时的图片

    public void OnPointerDown(PointerEventData eventData)     //实现OnPointerDown函数
    {
        this.image.sprite = pressSprite;
    }
    public void OnPointerUp(PointerEventData eventData)       //实现PointerUp函数
    {
        this.image.sprite = normalSprite;
    }
}
