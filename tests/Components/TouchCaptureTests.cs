/*
 * Checks EasyTouch settings and a screenshot component by driving them in a scene and reading back
 * what they leave. The first two tests call camera and layer toggles in a fixed order. They read
 * the result from EasyTouch.instance and from the 3D pickable layer mask, which every toggle
 * shares. The third test points the screen size and data directory at a temporary folder through
 * environment variables, presses Space, and reads the saved PNG files' sizes with PngSize.
 */
using System;
using System.IO;
using System.Linq;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using Xunit;

public class TouchCaptureTests
{
    [Fact]
    public void MultiCameraUIAndMultiLayerUIChangeEasyTouchPicking()
    {
        Host.Fresh();
        Scenes.New("EasyTouch", typeof(EasyTouch));
        var ui = Scenes.New("UI", typeof(MultiCameraUI), typeof(MultiLayerUI));
        var cameras = ui.GetComponent<MultiCameraUI>();
        cameras.cam2 = new GameObject("Camera2").AddComponent<Camera>();
        cameras.cam3 = new GameObject("Camera3").AddComponent<Camera>();
        var layers = ui.GetComponent<MultiLayerUI>();

        // Camera2 is added, then Camera3, then Camera2 is removed, so the list must end with cam3
        // alone: the removal drops the right entry and keeps the other.
        cameras.AddCamera2(true);
        cameras.AddCamera3(true);
        cameras.AddCamera2(false);
        layers.SetAutoSelect(false);
        layers.SetAutoUpdate(false);
        layers.Layer3(true);

        Assert.Equal(new[] { cameras.cam3 }, EasyTouch.instance.touchCameras.Select(c => c.camera));
        Assert.False(EasyTouch.instance.touchCameras[0].guiCamera);
        Assert.False(EasyTouch.instance.autoSelect);
        Assert.False(EasyTouch.instance.autoUpdatePickedObject);
        // Bit 10 belongs to Layer3, since the next test shows Layer1 to Layer3 own bits 8 to 10;
        // bit 0 was in the mask before the toggle and must survive it.
        Assert.Equal(1 | 1 << 10, (int)EasyTouch.Get3DPickableLayer());
    }

    [Fact]
    public void EachLayerToggleSetsAndClearsOnlyItsBit()
    {
        Host.Fresh();
        var layers = new GameObject("UI").AddComponent<MultiLayerUI>();
        // Bit 3 is set first so that every assertion also proves the toggles leave the bits they
        // don't own alone.
        EasyTouch.Set3DPickableLayer(1 << 3);

        layers.Layer1(true);
        layers.Layer2(true);
        layers.Layer3(true);
        Assert.Equal(1 << 3 | 7 << 8, (int)EasyTouch.Get3DPickableLayer());
        layers.Layer1(false);
        Assert.Equal(1 << 3 | 6 << 8, (int)EasyTouch.Get3DPickableLayer());
        // Clearing Layer1 a second time must not turn it back on, so clearing Layer3 here leaves
        // only bit 9, which is 2 << 8.
        layers.Layer1(false);
        layers.Layer3(false);
        Assert.Equal(1 << 3 | 2 << 8, (int)EasyTouch.Get3DPickableLayer());
        layers.Layer2(false);
        Assert.Equal(1 << 3, (int)EasyTouch.Get3DPickableLayer());
    }

    [Fact]
    public void SpaceSavesTheFullScreenShotAndTheCrop()
    {
        string data = Host.Fresh();
        Environment.SetEnvironmentVariable("STANDIN_SCREEN", "800x600");
        // The project's folders: Assets/ScreenShot beside the data path (Assets) and, on mobile, under the persistent data path.
        string assets = Directory.CreateDirectory(Path.Combine(data, "Project", "Assets")).FullName;
        Environment.SetEnvironmentVariable("STANDIN_DATA_DIR", assets);
        string full = Directory.CreateDirectory(Path.Combine(data, "Assets", "ScreenShot")).FullName;
        string crop = Directory.CreateDirectory(Path.Combine(assets, "ScreenShot")).FullName;
        var capture = new GameObject("Capture").AddComponent<CaptureScreenShot>();
        // With the 800x600 screen, size 2 makes the full shot 1600x1200, while the crop keeps its
        // own 300x200 taken at 50,40.
        capture.size = 2;
        capture.capx = 50;
        capture.capy = 40;
        capture.capwidth = 300;
        capture.capheight = 200;

        Host.Frames(1);
        Assert.Empty(Directory.GetFiles(full));
        StandIn.PressKey(KeyCode.Space);
        Host.Frames(1);

        Assert.Equal((1600, 1200), PngSize(Directory.GetFiles(full, "AllScreen*.png").Single()));
        Assert.Equal((300, 200), PngSize(Directory.GetFiles(crop, "ScreenShot*.png").Single()));
        Host.Frames(1);
        // A further frame without the key must not write a second crop.
        Assert.Single(Directory.GetFiles(crop));
    }

    // The signature, then the IHDR chunk's big-endian width and height.
    static (int, int) PngSize(string file)
    {
        byte[] b = File.ReadAllBytes(file);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 }, b.Take(8));
        // The 4 bytes after the signature hold the chunk length, so the chunk type starts at
        // offset 12 and its data, width first, starts at 16.
        Assert.Equal("IHDR", System.Text.Encoding.ASCII.GetString(b, 12, 4));
        // Each value is four bytes, most significant first: the bytes 0, 0, 6, 64 give 6 << 8 | 64
        // = 1600.
        return (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
    }
}
