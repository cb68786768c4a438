/*
 * Takes screenshots when Space is pressed. Unity's built-in capture saves the whole screen, and a
 * coroutine writes a PNG of the rectangle set by capx, capy, capwidth and capheight, read after
 * the frame has rendered. Two more coroutines use the same end-of-frame read: one renders a given
 * camera into an off-screen texture, and the other posts the full screen as form data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

public class CaptureScreenShot : MonoBehaviour
{
    public int capx;
    public int capy;
    public int capwidth = 700;
    public int capheight = 500;

    //截屏时使用的摄像机
    public Camera camera;
    /// <summary>
    /// Multiplier passed to ScreenCapture.CaptureScreenshot; with 2, a 1920x1080 screen is saved as
    /// 3840x2160.
    /// </summary>
    public int size = 1;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Both file names embed the current time, so presses at different times produce
            // separate files.
            CaptureByUnity("Assets/ScreenShot/AllScreen" + System.DateTime.Now.ToLongTimeString() + ".png", size);
            StartCoroutine(GetScreenTexture(Application.dataPath + "/ScreenShot/ScreenShot" + System.DateTime.Now.ToLongTimeString() + ".png"));
        }
    }

    /// <summary>
    /// 通过Unity自带截图功能
    /// </summary>
    /// <param name="mFileName"></param>
    /// <param name="size"></param>
    private void CaptureByUnity(string mFileName, int size)
    {
        ScreenCapture.CaptureScreenshot(mFileName, size);
    }

    private IEnumerator GetScreenTexture(string mFileName)
    {
        // ReadPixels copies from the screen, which is only complete after the frame's rendering
        // ends; capx and capy count from the bottom-left corner.
        yield return new WaitForEndOfFrame();
        Texture2D texture2D = new Texture2D(capwidth, capheight, TextureFormat.RGB24, true);
        texture2D.ReadPixels(new Rect(capx, capy, capwidth, capheight), 0, 0, false);
        texture2D.Apply();
        byte[] bytes = texture2D.EncodeToPNG();
        // The texture is destroyed once encoded, since only the PNG bytes are written.
        Destroy(texture2D);
        Debug.Log("截图：" + Application.dataPath);
        File.WriteAllBytes(mFileName, bytes);




    }

    private IEnumerator CaptureByCamera(Camera mCamera, string mFileName)
    {
        yield return new WaitForEndOfFrame();//用到协程，等到这一帧结束后才执行下面的方法，否则会报错

        Rect mRect = new Rect(capx, capy, capwidth, capheight);

        RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 0);
        // Sends the camera's output into the render texture and makes that texture active, so
        // ReadPixels reads the camera image rather than the screen.
        mCamera.targetTexture = mRender;
        mCamera.Render();
        RenderTexture.active = mRender;
        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();

        // Both are reset so the camera draws to the screen again and later ReadPixels calls read
        // the screen.
        mCamera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(mRender);
        byte[] bytes = mTexture.EncodeToPNG();
        File.WriteAllBytes(mFileName, bytes);
    }
    private IEnumerator UploadPNG()
    {
        // We should only read the screen after all rendering is complete
        yield return new WaitForEndOfFrame();

        // Create a texture the size of the screen, RGBA32 format
        int width = Screen.width;
        int height = Screen.height;
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGBA32, false);

        // Read screen contents into the texture
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();

        // Encode texture into PNG
        byte[] bytes = tex.EncodeToPNG();
        Destroy(tex);

        // Create a Web Form
        WWWForm form = new WWWForm();
        form.AddField("frameConut", Time.frameCount.ToString());
        form.AddBinaryData("fileUpload", bytes);

        // Upload to a cgi script
        WWW www = new WWW("url", form);
        // Yielding the WWW suspends the coroutine until the request finishes.
        yield return www;
        if (www.error != null)
        {
        }
    }
}
