using UnityEngine;
using UnityEngine.UI;

public class MainScrollUIScreenAdaptive : MonoBehaviour
{
    RectTransform rectTransform;
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log("MainScrollUIScreenAdaptive:" + Screen.height);
        //19.3:9界面高度不一样，所以区分开来
        //1线下机v，2线上机v
        if (Screen.height == 1125 || Screen.width / Screen.height == 2)
        {
            rectTransform = GetComponent<RectTransform>();

            // Fixed layout for the wider screens. Other screens keep the prefab values.
            rectTransform.anchoredPosition = new Vector2(3200, 0);
            rectTransform.sizeDelta = new Vector2(8830, 1125);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
