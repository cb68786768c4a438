/*
 * Covers the level prepare panel and the newbie guide on the main menu. MainMenu wraps a pet
 * record under id "1", or passes null when none is given. It then sends InitData and waits until
 * tile 10001 exists and the waiting view is gone. PassedGuide writes the guide key as passed, so
 * the guide stays hidden. The guide cases read progress from the CATCH_GUIDE_KEY and
 * CATCH_GUIDE_AR_KEY PlayerPrefs and from the "Next:" step lines in the log. AssertLifted checks
 * that a step's target carries its own overriding canvas at order 100.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PrepareGuideTests
{
    const string Prep = "UIRoot/LevelPrepareUIView/LevelPrepareUI(Clone)/";
    const string Guide = "UIRoot/GuideUIView/GuideUI(Clone)/";
    const string Result = "stars=3,currentLevel=1,gold=10,mPowerBun=0,mPowerStone=0,mPowerMedic=0,mPlayFlower=0,mPlayAlbum=0,mPowerBall=0,mPlaySong=0,mPowerBottle=0,mPowerCrystal=0,mMorale=-2";

    /// <summary>Starts the game against a pet with this record, sends InitData and waits for the level map.</summary>
    static void MainMenu(string pet = null)
    {
        Host.PetServer(pets: pet == null ? null : "{\"1\":" + pet + "}");
        Host.StartToMenu();
        Host.Find("PlatformHelper").SendMessage("InitData");
        // The first tile existing and the waiting view being closed together mark the map as
        // ready; two more frames follow.
        Assert.True(Host.RunUntil(() => GameObject.Find(Host.Tiles + "10001") != null && GameObject.Find("UIRoot/WaittingUIView") == null));
        Host.Frames(2);
    }

    static void PassedGuide()
    {
        PlayerPrefs.SetString("CATCH_GUIDE_KEY", "CATCH_GUIDE_PASS");
    }

    static void Click(string path)
    {
        StandIn.Click(Host.Find(path));
        Host.Frames(3);
    }

    static string Sprite(string path)
    {
        return Host.Find(path).GetComponent<Image>().sprite.name;
    }

    /// <summary>The target is lifted over the guide's mask by its own canvas at order 100.</summary>
    static void AssertLifted(string path, bool lifted = true)
    {
        Canvas canvas = Host.Find(path).GetComponent<Canvas>();
        // A missing canvas, one that does not override, or one at another order all count as not
        // lifted.
        Assert.Equal(lifted, canvas != null && canvas.overrideSorting && canvas.sortingOrder == 100);
    }

    [Fact]
    public void AnOpenTileShowsItsLevelAndStartHandsTheLevelToTheHost()
    {
        Host.Fresh();
        PassedGuide();
        // Morale 2, current and open level 2, unlocked 5, and 3 stars on level 1.
        MainMenu("{\"mMorale\":2,\"currentLevel\":2,\"hadOpenLevel\":2,\"hadUnlockLevel\":5,\"startsNumList\":\"300000000000000000000000000000\"}");
        Click(Host.Tiles + "10003");
        // Level 3 is past the open level 2, so its tile opens no prepare panel.
        Assert.Null(GameObject.Find("UIRoot/LevelPrepareUIView"));

        Click(Host.Tiles + "10002");
        Assert.Equal("Mushroom Path", Host.Text(Prep + "TextLevelTitle"));
        Assert.Equal("Dancing mushrooms line the path. Mind your step!", Host.Text(Prep + "TextLevelIntroduce/TextLevelIntroduce"));
        // The cost shows as -2; the rewards gold x12 and stone x1 use the English (_en) sprites.
        Assert.Equal("-2", Host.Text(Prep + "ImageBgMorale/TextMorale"));
        Assert.Equal("prop_gold_en", Sprite(Prep + "ImageBgReward/Reward/ImageReward"));
        Assert.Equal("X12", Host.Text(Prep + "ImageBgReward/Reward/TextRewardNum/TextRewardNum"));
        Assert.Equal("prop_stone_en", Sprite(Prep + "ImageBgReward/MoreReward/ImageMoreReward"));
        Assert.Equal("X1", Host.Text(Prep + "ImageBgReward/MoreReward/TextMoreRewardNum/TextMoreRewardNum"));
        Assert.Equal("Start", Host.Text(Prep + "ButtonStart/ButtonStartText"));
        Click(Prep + "ButtonBack");
        Assert.Null(GameObject.Find("UIRoot/LevelPrepareUIView"));

        Click(Host.Tiles + "10001");
        Assert.Equal("Forest Gate", Host.Text(Prep + "TextLevelTitle"));
        // Morale equal to the cost is enough and leaves 0.
        Click(Prep + "ButtonStart");
        // The message carries level 1, cost -2 and the morale left.
        Assert.Contains("[android] android_GoToLevel 1,-2,0", Host.Log);
        Assert.Contains("Stop bg", Host.Log);
        Assert.Null(GameObject.Find("UIRoot/TipUIView"));
    }

    [Fact]
    public void TooLittleMoraleShowsTheTipInTheCurrentLanguage()
    {
        Host.Fresh();
        // Chinese switches the level texts and the reward sprites to the _cn set.
        Environment.SetEnvironmentVariable("STANDIN_LANGUAGE", "Chinese");
        PassedGuide();
        // Morale 1 is below level 1's cost of 2, so Start shows the tip instead of going to the
        // level.
        MainMenu("{\"mMorale\":1,\"currentLevel\":1,\"hadOpenLevel\":1,\"hadUnlockLevel\":5,\"startsNumList\":\"000000000000000000000000000000\"}");
        Click(Host.Tiles + "10001");
        Assert.Equal("森林入口", Host.Text(Prep + "TextLevelTitle"));
        Assert.Equal("prop_gold_cn", Sprite(Prep + "ImageBgReward/Reward/ImageReward"));
        Click(Prep + "ButtonStart");
        Assert.Equal("士气不足，先陪宠物玩一会儿吧！", Host.Text("UIRoot/TipUIView/TipUI(Clone)/TextTip"));
        Assert.DoesNotContain("android_GoToLevel", Host.Log);
        Click("UIRoot/TipUIView/TipUI(Clone)/ButtonOK");
        Assert.Null(GameObject.Find("UIRoot/TipUIView"));
        // Unlike the network tip, OK here closes the tip without sending the host back.
        Assert.DoesNotContain("android_BackMain", Host.Log);
    }

    [Fact]
    public void AnUnfinishedGuideStartsAgainAtItsFirstStepAndWalksToPassed()
    {
        // Fresh returns the data path, kept so that the second run can reuse the same PlayerPrefs.
        string data = Host.Fresh();
        // No pet record and no guide key: the guide opens at its first step.
        MainMenu();
        Assert.Equal("Hi! I'm your pet buddy. This is your morale: every level you play costs a little.", Host.Text(Guide + "GameObjectText/TextDialog"));
        Assert.Equal(new Vector2(-200, -300), Host.Find(Guide + "GameObjectText").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal("Got it", Host.Text(Guide + "ButtonNext/Text"));
        Assert.Equal(new Vector2(600, -420), Host.Find(Guide + "ButtonNext").GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(-520, 380), Host.Find(Guide + "ImageFinger").GetComponent<RectTransform>().anchoredPosition);
        Click(Host.Menu + "ButtonMorale");
        Click(Guide + "ButtonNext");
        Click(Host.Tiles + "10001");
        Click(Prep + "TextLevelIntroduce");
        // After the intro is clicked the saved key is 20005, not the passed mark.
        Assert.Equal("20005", PlayerPrefs.GetString("CATCH_GUIDE_KEY"));

        // The next run keeps PlayerPrefs and starts the unfinished guide again at 20001.
        Host.Fresh();
        Environment.SetEnvironmentVariable("STANDIN_DATA_PATH", data);
        MainMenu();
        // Each step lifts one target; clicking it drops that lift and lifts the next step's
        // target.
        AssertLifted(Host.Menu + "ButtonMorale");
        Click(Host.Menu + "ButtonMorale");
        AssertLifted(Host.Menu + "ButtonMorale", false);
        AssertLifted(Host.Menu + "ButtonARSource");
        Assert.Equal("20002", PlayerPrefs.GetString("CATCH_GUIDE_KEY"));
        Click(Guide + "ButtonNext");
        AssertLifted(Host.Menu + "ButtonARSource", false);
        // Step 20003 has no OK button: only the tile goes on.
        Assert.Null(GameObject.Find(Guide + "ButtonNext"));
        // Step 20003 lifts level 1's tile.
        AssertLifted(Host.Tiles + "10001");
        Click(Host.Tiles + "10001");
        AssertLifted(Prep + "TextLevelIntroduce");
        Click(Prep + "TextLevelIntroduce");
        AssertLifted(Prep + "ImageBgMorale");
        Click(Guide + "ButtonNext");
        AssertLifted(Prep + "ImageBgMorale", false);
        AssertLifted(Prep + "ImageBgReward");
        Click(Guide + "ButtonNext");
        Assert.Equal("Ready? Tap Start and off we go!", Host.Text(Guide + "GameObjectText/TextDialog"));
        AssertLifted(Prep + "ButtonStart");
        // Start at the last step, 20007, marks the guide passed and closes its view.
        Click(Prep + "ButtonStart");

        Assert.Equal("CATCH_GUIDE_PASS", PlayerPrefs.GetString("CATCH_GUIDE_KEY"));
        Assert.Null(GameObject.Find("UIRoot/GuideUIView"));
        // The guided run still hands level 1 to the host.
        Assert.Contains("[android] android_GoToLevel 1,-2,8", Host.Log);
        foreach (string step in new[] { "20001", "20002", "20003", "20004", "20005", "20006", "20007" })
        {
            // Each of the seven steps appears exactly once in the counted log.
            Assert.Equal(1, Host.Count("Next:" + step));
        }
    }

    [Fact]
    public void TheARStepRunsOnceAfterALevelResultWhenTheMainGuideHasPassed()
    {
        Host.Fresh();
        PassedGuide();
        MainMenu();
        Assert.Null(GameObject.Find("UIRoot/GuideUIView"));

        // Two rounds check that the AR step follows the first level result only.
        for (int run = 0; run < 2; run++)
        {
            Click(Host.Tiles + "10001");
            Click(Prep + "ButtonStart");
            int mark = Host.Log.Length;
            // Result reports 3 stars for level 1.
            Host.Find("PlatformHelper").SendMessage("Receive_EndLevel", Result);
            Assert.True(Host.RunUntil(() => Host.Log.Substring(mark).Contains("[android] android_UpdateRobotData")));
            Host.Frames(2);
            if (run == 0)
            {
                Assert.Equal("You earned stars! When the Earth energy is full, tap here to visit your planet.", Host.Text(Guide + "GameObjectText/TextDialog"));
                AssertLifted(Host.Menu + "ButtonARSource");
                Click(Guide + "ButtonNext");
                AssertLifted(Host.Menu + "ButtonARSource", false);
            }
            Assert.Null(GameObject.Find("UIRoot/GuideUIView"));
        }
        // Step 20010 is logged once, and its own key is then marked passed.
        Assert.Equal(1, Host.Count("Next:20010"));
        Assert.Equal("CATCH_GUIDE_PASS", PlayerPrefs.GetString("CATCH_GUIDE_AR_KEY"));
    }
}
