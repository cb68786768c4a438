/*
 * On Awake, when the current screen resolution is larger than 1920x1080 in both dimensions, it
 * resizes the listed canvas and background rects to that resolution. It also sets the canvas
 * scalers' reference resolution to it and pushes the 3D canvases to a depth just under the screen
 * height. Otherwise it only records 1920x1080 values in the static fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenAutoAdaptation : MonoBehaviour {
    public RectTransform[] bgs_rect;
    public RectTransform[] canvas_scale3D;
    public CanvasScaler[] canvas_scale2D;
    /// <summary>
    /// These fields are static, so every instance shares them and the last Awake to run sets them.
    /// </summary>
    private static float x, y, z ;
    public bool isPcTest;
    private void Awake()
    {
        Resolution resolution = Screen.currentResolution;
        if (resolution.width > 1920 && resolution.height > 1080)
        {
            x = resolution.width;
            y = resolution.height;
            // resolution.height / 100 is integer division: at 2560x1440, z = 1440 - 14 = 1426.
            z = resolution.height - resolution.height / 100;



            for (int i = 0; i < canvas_scale3D.Length; i++)
            {
                canvas_scale3D[i].sizeDelta = new Vector2(x, y);
                canvas_scale3D[i].localPosition = new Vector3(canvas_scale3D[i].localPosition.x, canvas_scale3D[i].localPosition.y, z);
            }
            for (int i = 0; i < canvas_scale2D.Length; i++)
            {
                canvas_scale2D[i].referenceResolution = new Vector2(x, y);
            }
            for (int i = 0; i < bgs_rect.Length; i++)
            {
                bgs_rect[i].sizeDelta=new Vector2(x,y);
            }
        }
        else
        {
            x = 1920;
            y = 1080;
            z = 1080;

        }
    }
}
