/*
 * Runs the AR Earth mode against a pet server that holds one pet at level 10, whose 30-digit star
 * record (one digit per level) decides how AR is entered. 12 stars in chapter 2 give an AR button
 * on a tile, while 13 open AR at once and unlock the next chapter. Each case waits with
 * Host.RunUntil for scene objects or log lines. Before an action it marks the log length, so later
 * checks read only the new log text. StandIn fakes image tracking, clicks and touches. The last
 * case drives the model with one- and two-finger gestures.
 */
using System.Linq;
using GameCore;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ARTests
{
    const string UI = "UIRoot/AREarthView/AREarthUI(Clone)/Parent/";

    /// <summary>Starts the game against a pet with this record and sends the Android app's InitData.</summary>
    static void MainMenu(string level10Pet)
    {
        Host.Fresh();
        // The pet sits under id "1" with morale 10 and level 10 as its current, opened and
        // unlocked level; only the star string differs per case.
        Host.PetServer(pets: "{\"1\":{\"mMorale\":10,\"currentLevel\":10,\"hadOpenLevel\":10,\"hadUnlockLevel\":10,\"startsNumList\":\"" + level10Pet + "\"}}");
        Host.StartToMenu();
        // InitData goes to the PlatformHelper object as a message, which is how these cases make
        // the host's calls.
        Host.Find("PlatformHelper").SendMessage("InitData");
    }

    [Fact]
    public void ARButtonLoadsTheHiddenModelTrackingShowsItAndBackPullsTheData()
    {
        // Chapter 2 (levels 6-10) has 12 stars: not enough for auto AR.
        MainMenu("333333333000000000000000000000");
        Assert.True(Host.RunUntil(() => GameObject.Find(Host.Tiles + "10005/ButtonAR") != null));
        // Level 5's tile gets the AR button and level 10's does not.
        Assert.Null(GameObject.Find(Host.Tiles + "10010/ButtonAR"));
        StandIn.Click(Host.Find(Host.Tiles + "10005/ButtonAR"));
        Assert.True(Host.RunUntil(() => GameObject.Find("LoadingSceneMgr") != null));
        // The AR scene is reached through LoadingSceneMgr, and the tip text shows that its UI is
        // built.
        Assert.True(Host.RunUntil(() => GameObject.Find("AREarthMgr") != null && GameObject.Find(UI + "GameObjectTip/TextTip") != null));
        GameObject model = GameController<AREarthController>.Instance.objectTarget;
        Assert.Equal("stage_02(Clone)", model.name);
        Assert.Same(Host.Find("ImageTarget").transform, model.transform.parent);
        // The model loads hidden under ImageTarget, already carrying its model controller,
        // collider and zoom components.
        Assert.False(model.activeSelf);
        Assert.NotNull(model.GetComponent<AREarthModelController>());
        Assert.NotNull(model.GetComponent<SphereCollider>());
        Assert.NotNull(model.GetComponent<ZoomControl>());
        Assert.Equal("Point the camera at the Earth picture", Host.Find(UI + "GameObjectTip/TextTip").GetComponent<Text>().text);

        StandIn.Track();
        Host.Frames(1);
        Assert.True(model.activeInHierarchy);
        // Tracking shows the model and detaches it to the scene root.
        Assert.Null(model.transform.parent);
        Vector3 toCamera = (Host.Find("ARCamera").transform.position - model.transform.position).normalized;
        // The model's forward axis points at the AR camera; Unity's Vector3 == allows a tiny
        // tolerance.
        Assert.True(model.transform.rotation * Vector3.forward == toCamera);
        Assert.Null(GameObject.Find(UI + "GameObjectTip/TextTip"));
        Assert.Contains("Play ar_bg", Host.Log);

        int mark = Host.Log.Length;
        StandIn.Click(Host.Find(UI + "ButtonBack"));
        // Back returns to the main menu and pulls the pet data again, and no update is posted at
        // any point.
        Assert.True(Host.RunUntil(() => Host.Log.Substring(mark).Contains("wwwText_Correct") && GameObject.Find(Host.Tiles + "10005/ButtonAR") != null));
        Assert.NotNull(GameObject.Find("MainUISceneMgr"));
        Assert.Contains("Play bg", Host.Log.Substring(mark));
        Assert.Contains("s=Pet.GetPet", Host.Log.Substring(mark));
        Assert.DoesNotContain("Pet.Update", Host.Log);
    }

    [Fact]
    public void ThirteenChapterStarsOpenARAndUnlockTheNextChapter()
    {
        // Levels 6 to 9 hold 3 stars each and level 10 holds 1, so chapter 2 has 13. The previous
        // case's record has 0 at level 10 and so only 12.
        MainMenu("333333333100000000000000000000");
        Assert.True(Host.RunUntil(() => GameObject.Find("AREarthMgr") != null));
        Assert.Equal("stage_02(Clone)", GameController<AREarthController>.Instance.objectTarget.name);
        // Unlock rises from 10 to 15 and the open level from 10 to 11.
        Assert.True(Host.RunUntil(() => Host.Log.Contains("\"hadUnlockLevel\":15")));
        Assert.Equal("15", Host.Pet()["hadUnlockLevel"].ToString());
        Assert.Equal("11", Host.Pet()["hadOpenLevel"].ToString());

        // The update's reply comes in after MainUI has gone; back there the host's messages still
        // reach the scene's PlatformHelper.
        Assert.True(Host.RunUntil(() => Host.Count("[android] android_UpdateRobotData") == 2 && GameObject.Find(UI + "GameObjectTip/TextTip") != null));
        StandIn.Track();
        int mark = Host.Log.Length;
        StandIn.Click(Host.Find(UI + "ButtonBack"));
        // After back, the level 11 tile exists, so the newly opened level can be started.
        Assert.True(Host.RunUntil(() => Host.Log.Substring(mark).Contains("wwwText_Correct") && GameObject.Find(Host.Tiles + "10011") != null));
        Host.Frames(2);
        StandIn.Click(Host.Find(Host.Tiles + "10011"));
        Host.Frames(2);
        StandIn.Click(Host.Find("UIRoot/LevelPrepareUIView/LevelPrepareUI(Clone)/ButtonStart"));
        mark = Host.Log.Length;
        // The result for level 11 is sent straight to PlatformHelper and must post a pet update.
        Host.Find("PlatformHelper").SendMessage("Receive_EndLevel", "stars=1,currentLevel=11,gold=0,mPowerBun=0,mPowerStone=0,mPowerMedic=0,mPlayFlower=0,mPlayAlbum=0,mPowerBall=0,mPlaySong=0,mPowerBottle=0,mPowerCrystal=0,mMorale=-2");
        Assert.True(Host.RunUntil(() => Host.Log.Substring(mark).Contains("s=Pet.Update")));
    }

    [Fact]
    public void OneFingerTurnsTwoFingersMoveAndAPinchScalesTheModel()
    {
        Host.Fresh();
        Host.StartToMenu();
        // GoARScene(1) enters AR directly, without a pet record or stars.
        GameController<MainUIController>.Instance.GoARScene(1);
        Assert.True(Host.RunUntil(() => GameObject.Find(UI + "GameObjectTip/TextTip") != null));
        StandIn.Track();
        Host.Frames(1);
        Transform model = GameController<AREarthController>.Instance.objectTarget.transform;
        Camera camera = Host.Find("ARCamera").GetComponent<Camera>();

        // A 40-pixel drag with one finger turns the model 10 degrees about world up, applied
        // before its current rotation.
        Quaternion turned = Quaternion.AngleAxis(10, Vector3.up) * model.rotation;
        Touches(500, 500, 40, 0);
        Assert.True(turned == model.rotation);

        // Both fingers move the same way: the model follows their midpoint at its depth, unscaled.
        Vector3 scale = model.localScale;
        // Depth is the model's camera-space distance, kept so the move is checked in the same
        // plane.
        float depth = camera.WorldToScreenPoint(model.position).z;
        Touches(500, 500, 30, 0, 800, 500, 30, 0);
        Assert.True((camera.WorldToScreenPoint(model.position) - new Vector3(650, 500, depth)).magnitude < 0.01f);
        Assert.True(model.localScale == scale);

        // A pinch from 240 to 300 pixels apart scales by 1.25.
        Touches(500, 500, -30, 0, 800, 500, 30, 0);
        // Start points are position minus delta: 500 - (-30) = 530 and 800 - 30 = 770, giving the
        // 240 pixels.
        Assert.True(model.localScale == scale * 1.25f);
    }

    /// <summary>One frame with fingers at x, y that moved dx, dy (groups of four numbers).</summary>
    static void Touches(params float[] n)
    {
        // Each group of four numbers becomes one Touch in the Moved phase, with the group's index
        // as finger id. A leftover short of a full group is dropped by the integer division.
        StandIn.SetTouches(Enumerable.Range(0, n.Length / 4).Select(i => new Touch { fingerId = i,
            position = new Vector2(n[4 * i], n[4 * i + 1]), deltaPosition = new Vector2(n[4 * i + 2], n[4 * i + 3]),
            phase = TouchPhase.Moved }).ToArray());
        // One frame lets the game read the touches.
        Host.Frames(1);
    }
}
