/*
 * Tests the game's UI components one at a time: a button sprite swap with its pointer listener,
 * text fitting, a vertex gradient, panel order, screen adapters, rotators and the AR model and
 * music entries. Each test starts from Host.Fresh and builds GameObjects carrying the components
 * it needs. It then either calls a component method directly or sets touches with
 * StandIn.SetTouches and runs frames. The comments at the assertions trace the expected numbers
 * from the inputs.
 */
using System;
using System.Collections.Generic;
using GameCore;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class UiComponentTests
{
    /// <summary>
    /// The phase defaults to Moved, which is what the drags and pinches read; only a finger that
    /// has just landed or is held passes Began or Stationary.
    /// </summary>
    static Touch Finger(int id, float x, float y, float dx, float dy, TouchPhase phase = TouchPhase.Moved) =>
        new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };

    [Fact]
    public void PressSwapsTheSpriteAndTheListenerHandsOnTheObject()
    {
        Host.Fresh();
        var go = Scenes.New("Btn", typeof(RectTransform), typeof(Image));
        var state = go.AddComponent<ButtonState>();
        state.image = go.GetComponent<Image>();
        state.normalSprite = ResHelper.LoadSprite("icon_star_off");
        state.pressSprite = ResHelper.LoadSprite("icon_star");
        EventTriggerListener listener = EventTriggerListener.GetListener(go);
        // A second GetListener call on the same object must return the same listener, so the three
        // handlers below are not split across two components.
        Assert.Same(listener, EventTriggerListener.GetListener(go));
        var seen = new List<string>();
        listener.onPointerDown = g => seen.Add("down " + g.name);
        listener.onPointerUp = g => seen.Add("up " + g.name);
        listener.onPointerClick = g => seen.Add("click " + g.name);

        StandIn.PointerDown(go);
        Assert.Same(state.pressSprite, state.image.sprite);
        StandIn.PointerUp(go);
        Assert.Same(state.normalSprite, state.image.sprite);
        StandIn.Click(go);
        // Click must raise down and up itself before click, so the two pairs in the list come from
        // PointerDown/PointerUp and then from Click.
        Assert.Equal(new[] { "down Btn", "up Btn", "down Btn", "up Btn", "click Btn" }, seen);
    }

    [Fact]
    public void TextIsFittedToItsContentAndWiderTextWrapsAt680()
    {
        Host.Fresh();
        var text = Scenes.New("Text", typeof(RectTransform), typeof(Text), typeof(ContentSizeFitter)).GetComponent<Text>();
        var bg = (RectTransform)Scenes.New("Bg", typeof(RectTransform)).transform;
        var aspect = new GameObject("Aspect").AddComponent<ContentSizeAspect>();

        // 20 px font: a character is 10 wide, a line 24 high.
        text.text = "hello";
        aspect.SetRectTransformTextSize(text, "20", bg, 40, 20);
        // "hello" is 5 characters of 10 px on one 24 px line, so the text is 50x24; the background
        // adds the 40 and 20 padding, giving 90x44.
        Assert.Equal(new Vector2(50, 24), ((RectTransform)text.transform).sizeDelta);
        Assert.Equal(new Vector2(90, 44), bg.sizeDelta);

        text.text = new string('a', 100);
        aspect.SetRectTransformTextSize(text, "20", bg, 40, 20);
        // 100 characters need 1000 px, more than the 680 cap, so the text wraps at 680 into two 24
        // px lines, 48 high; the background is then 720x68.
        Assert.Equal(new Vector2(680, 48), ((RectTransform)text.transform).sizeDelta);
        Assert.Equal(new Vector2(720, 68), bg.sizeDelta);
        // Fitting twice must not add a second ContentImmediate.
        Assert.Single(text.GetComponents<ContentImmediate>());
    }

    [Fact]
    public void GradientColoursTheTriangleStreamByHeight()
    {
        Host.Fresh();
        var gradient = Scenes.New("Title", typeof(RectTransform), typeof(Text)).AddComponent<GradientTopToBottom>();
        var vh = new VertexHelper();
        // The first vertex is neither the top nor the bottom.
        var ys = new float[] { 25, 25, 100, 0, 0, 100, 100, 100, 0 };
        var stream = new List<UIVertex>();
        for (int i = 0; i < ys.Length; i++)
        {
            stream.Add(new UIVertex { position = new Vector3(i * 10, ys[i], 0), color = new Color32(9, 9, 9, 9) });
        }
        vh.AddUIVertexTriangleStream(stream);

        gradient.ModifyMesh(vh);

        var result = new List<UIVertex>();
        vh.GetUIVertexStream(result);
        Assert.Equal(ys.Length, result.Count);
        for (int i = 0; i < ys.Length; i++)
        {
            Assert.Equal(new Vector3(i * 10, ys[i], 0), result[i].position);
            // Colour depends only on height within the stream's range of 0 to 100: 0 is black, 100
            // is white, and 25 gives 25% of 255, which is 63.75 kept as 63. Alpha becomes 255, and
            // the input colour of 9 plays no part.
            byte grey = ys[i] == 0 ? (byte)0 : ys[i] == 100 ? (byte)255 : (byte)63;
            Assert.Equal((grey, grey, grey, (byte)255), (result[i].color.r, result[i].color.g, result[i].color.b, result[i].color.a));
        }
    }

    [Fact]
    public void PanelGoesFirstAndCloudFollowsTheMap()
    {
        Host.Fresh();
        var parent = new GameObject("Parent").transform;
        for (int i = 0; i < 5; i++)
        {
            new GameObject("Child" + i).transform.SetParent(parent);
        }
        var panel = parent.GetChild(2).gameObject.AddComponent<UIPanel>();
        var content = (RectTransform)Scenes.New("Content", typeof(RectTransform)).transform;
        content.anchoredPosition = new Vector2(-415, 0);
        var cloud = Scenes.New("Cloud", typeof(RectTransform)).AddComponent<ImageBgCloud>();
        cloud.contentRectTransform = content;

        Host.Frames(1);
        // After one frame the panel has moved from index 2 to the front; SetDepth then places it
        // at index 3 of the five children.
        Assert.Same(panel.transform, parent.GetChild(0));
        panel.SetDepth(3);
        Assert.Same(panel.transform, parent.GetChild(3));
        // The cloud's x is pinned at two content positions only: -415 gives 480 here, and -4415
        // gives 0 below.
        Assert.Equal(480, ((RectTransform)cloud.transform).anchoredPosition.x, 3);

        content.anchoredPosition = new Vector2(-4415, 0);
        Host.Frames(1);
        Assert.Equal(new Vector2(0, 0), ((RectTransform)cloud.transform).anchoredPosition);
    }

    [Theory]
    [InlineData(2208, 1242, false, 1230)]
    [InlineData(2436, 1125, true, 1114)]
    [InlineData(2560, 1080, true, 0)]
    public void ScreenAdaptersChangeTheLayoutOnlyForTheirScreens(int width, int height, bool wide, int z)
    {
        Host.Fresh();
        Environment.SetEnvironmentVariable("STANDIN_SCREEN", width + "x" + height);
        var scroll = (RectTransform)Scenes.New("MainScroll", typeof(RectTransform), typeof(MainScrollUIScreenAdaptive)).transform;
        var canvas3D = (RectTransform)Scenes.New("Canvas3D", typeof(RectTransform)).transform;
        var bg = (RectTransform)Scenes.New("Bg", typeof(RectTransform)).transform;
        var scaler = Scenes.New("Canvas", typeof(CanvasScaler)).GetComponent<CanvasScaler>();
        // As in a scene: the fields are set before Awake.
        var holder = new GameObject("Adapter");
        // Unity defers the Awake of a component added to an inactive object until SetActive(true),
        // so the three arrays are in place when it runs.
        holder.SetActive(false);
        var adapter = holder.AddComponent<ScreenAutoAdaptation>();
        adapter.canvas_scale3D = new[] { canvas3D };
        adapter.canvas_scale2D = new[] { scaler };
        adapter.bgs_rect = new[] { bg };
        holder.SetActive(true);
        Host.Frames(1);

        // Only the two wide screens, 2436x1125 and 2560x1080, resize and move the scroll;
        // 2208x1242 leaves the 100x100 size a new RectTransform has.
        Assert.Equal(wide ? new Vector2(8830, 1125) : new Vector2(100, 100), scroll.sizeDelta);
        Assert.Equal(wide ? new Vector2(3200, 0) : Vector2.zero, scroll.anchoredPosition);
        var size = z > 0 ? new Vector2(width, height) : new Vector2(100, 100);
        Assert.Equal(size, canvas3D.sizeDelta);
        Assert.Equal(size, bg.sizeDelta);
        Assert.Equal(z, canvas3D.localPosition.z);
        // 2560x1080 is wide but gets z 0 and keeps the default sizes and the CanvasScaler's
        // default 800x600 reference, so the 3D canvas, background and scaler changes apply to the
        // first two screens only.
        Assert.Equal(z > 0 ? size : new Vector2(800, 600), scaler.referenceResolution);
    }

    [Fact]
    public void RotatorsSpinEachFrameAndRotateYandZFollowsADragWhileThePointerIsOver()
    {
        Host.Fresh();
        var waiting = Scenes.New("ImageWaitting", typeof(WaittingRotate)).transform;
        var globe = Scenes.New("Globe", typeof(RotateYandZ));

        Host.Frames(1);
        StandIn.SetTouches(Finger(0, 500, 500, 10, 0));
        Host.Frames(1);
        // Unity's == on Quaternion allows for small float error, which an exact Assert.Equal would
        // not. Two frames turn the spinner to -16 on z, and the globe only reaches -4 on y from
        // its own spin, since the pointer is not over it.
        Assert.True(Quaternion.Euler(0, 0, -16) == waiting.rotation);
        Assert.True(Quaternion.Euler(0, -4, 0) == globe.transform.rotation);

        globe.SendMessage("OnMouseOver");
        StandIn.SetTouches(Finger(0, 500, 500, 10, 0));
        Host.Frames(1);
        // While the pointer is over the globe, the same 10 px drag brings it to -14.
        Assert.True(Quaternion.Euler(0, -14, 0) == globe.transform.rotation);

        globe.SendMessage("OnMouseExit");
        StandIn.SetTouches(Finger(0, 500, 500, 10, 0));
        Host.Frames(1);
        // After exit the drag is ignored again, and only the 2 degrees a frame seen earlier are
        // added.
        Assert.True(Quaternion.Euler(0, -16, 0) == globe.transform.rotation);
    }

    [Fact]
    public void AREarthModelEntryTurnsScalesWithinItsRangeAndMoves()
    {
        Host.Fresh();
        Scenes.New("EventSystem", typeof(EventSystem));
        var model = Scenes.New("stage_01", typeof(AREarthModelEntry)).transform;
        model.localScale = Vector3.one * 0.1f;

        StandIn.SetTouches(Finger(0, 540, 500, 40, 0));
        Host.Frames(1);
        // A 40 px horizontal drag turns the model -10 degrees about y, a quarter of a degree per
        // pixel.
        Assert.True(Quaternion.Euler(0, -10, 0) == model.rotation);

        // The second finger lands: only the baseline is kept.
        StandIn.SetTouches(Finger(0, 100, 100, 0, 0, TouchPhase.Stationary), Finger(1, 200, 100, 0, 0, TouchPhase.Began));
        Host.Frames(1);
        // The first two-finger frame only records the 100 px spread, so the scale stays 0.1.
        Assert.Equal(0.1f, model.localScale.x, 5);
        // Spread by 10 px: + 0.02. Then by 500 (to 1.12) and back by 495 (to -0.87): both dropped.
        foreach (float x in new[] { 210f, 710f, 215f })
        {
            StandIn.SetTouches(Finger(0, 100, 100, 0, 0, TouchPhase.Stationary), Finger(1, x, 100, 0, 0));
            Host.Frames(1);
            // 210 spreads the fingers to 110, and +10 px at 0.002 a pixel gives 0.12. The baseline
            // follows every frame even when the scale is left alone, which is why 215 counts as
            // -495 from 610 and not +5 from 210.
            Assert.True(new Vector3(0.12f, 0.12f, 0.12f) == model.localScale);
        }
        // Pinching never moved the model.
        Assert.Equal(Vector3.zero, model.position);

        // Both fingers move left: the smaller delta on each axis, 334 px a unit.
        StandIn.SetTouches(Finger(0, 100, 100, 0, 0, TouchPhase.Stationary), Finger(1, 200, 100, 0, 0, TouchPhase.Began));
        Host.Frames(1);
        StandIn.SetTouches(Finger(0, 70, 105, -30, 5), Finger(1, 180, 108, -20, 8));
        Host.Frames(1);
        // The smaller value is taken, not the smaller magnitude: x takes -30 over -20 and y takes
        // 5 over 8, each divided by 334.
        Assert.Equal(new Vector3(-30f / 334, 5f / 334, 0), model.position);
        // Straight right, then straight down.
        StandIn.SetTouches(Finger(0, 100, 105, 30, 0), Finger(1, 200, 108, 20, 0));
        Host.Frames(1);
        StandIn.SetTouches(Finger(0, 100, 95, 0, -10), Finger(1, 200, 98, 0, -10));
        Host.Frames(1);
        // Going right, min(30, 20) = 20 brings x to -10; going down, both -10 bring y from 5 to
        // -5. The sums may differ from the quotients in the last float bit, hence == here.
        Assert.True(new Vector3(-10f / 334, -5f / 334, 0) == model.position);
    }

    [Fact]
    public void AREarthMusicPlaysTheSoundItIsSent()
    {
        Host.Fresh();
        Host.Start("Game");
        var stage = Scenes.New("stage_01", typeof(AREarthMusic));

        // The clip id is passed as an int, and the log must name the clip that id maps to.
        stage.SendMessage("PlayARMusic", (int)EAudioClipID.ARBg);

        Assert.Contains("Play ar_bg", Host.Log);
    }
}
