/*
 * Starts the game from the Game scene and checks that loading brings up configs, sockets and a
 * rising progress bar before the main menu, and that TimeHelper ticks with game time. The language
 * cases read the network tip shown on an offline start. The remaining cases register Probe views
 * with MVCFacade. They show that a button's notification reaches listening views on the next
 * frame, that a notification sent from a handler waits one frame more, and that each listener on a
 * button sends its own body.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameCore;
using MVC;
using Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Start-up from the Game scene, and MVC notifications from a button to the views.
/// </summary>
public class StartupTests
{
    [Fact]
    public void GameStartsThroughLoadingToTheMainMenu()
    {
        Host.Fresh();
        Host.Start("Game");
        // The loading UI exists right after start.
        Assert.NotNull(Host.Find("UIRoot/LoadingView/LoadingUI(Clone)"));
        // Both config models already answer lookups at this point.
        Assert.True(GameModel<MainUIModel>.Instance.GetConfig(out LevelCfg level, 10030));
        Assert.True(GameModel<SystemOpenModel>.Instance.GetConfig(out SystemOpenCfg open, "Level"));
        // SocketManager's Start has made its queues (SendProto throws before it).
        GameController<MainUIController>.Instance.SendProto(new PlayerProto.PlayerLoginRequestProto());

        var fill = new List<float>();
        Image bar = null;
        // The cap at frame 30 makes a load that never ends fail instead of looping.
        while (GameObject.Find("MainUISceneMgr") == null && Time.frameCount < 30)
        {
            Host.Frames(1);
            // The loading manager's progress image is looked up until it is found and is reused
            // after that.
            bar = bar ?? UnityEngine.Object.FindObjectOfType<LoadingSceneMgr>()?.imageProgress;
            // Only changes in the fill are recorded, so the list holds distinct successive values.
            if (bar is object && (fill.Count == 0 || fill[fill.Count - 1] != bar.fillAmount))
            {
                fill.Add(bar.fillAmount);
            }
        }
        // The bar starts full (the image's default), then climbs with the load's progress to full.
        Assert.True(fill.Count >= 4 && fill[fill.Count - 1] == 1f, string.Join(" ", fill));
        // Zipping the list from its second and third entries compares each pair of neighbours
        // after the first entry; each must rise strictly.
        Assert.True(fill.Skip(1).Zip(fill.Skip(2), (a, b) => a < b).All(up => up), string.Join(" ", fill));
        Host.Frames(1);
        Assert.NotNull(Host.Find("UIRoot/MainUIView/MainUI(Clone)/Parent/ButtonARSource/SliderARSource"));
        Assert.Null(GameObject.Find("UIRoot/LoadingView"));
        // GameObject.Find skips inactive objects, so the loading view is still under UIRoot but
        // inactive.
        Assert.NotNull(GameObject.Find("UIRoot").transform.Find("LoadingView"));
        Assert.DoesNotContain("[exception]", Host.Log);

        // TimeHelper ticks with the game.
        int fired = 0;
        TimeHelper.Instance.AddTicker(0.1f, 1, false, () => fired++);
        Host.Run(0.5f);
        // A 0.1-second ticker fires once within 0.5 seconds of game time.
        Assert.Equal(1, fired);
    }

    /// <summary>
    /// ChineseTraditional is expected to show the simplified-Chinese text and Japanese the English
    /// one.
    /// </summary>
    [Theory]
    [InlineData("ChineseTraditional", "网络连接异常，请检查网络后重试。")]
    [InlineData("Japanese", "Network error. Please check your connection and try again.")]
    public void TheLanguageFollowsTheSystemLanguage(string system, string tip)
    {
        Host.Fresh();
        Environment.SetEnvironmentVariable("STANDIN_LANGUAGE", system);
        Environment.SetEnvironmentVariable("STANDIN_OFFLINE", "1");
        Host.Start("Game");
        Assert.True(Host.RunUntil(() => GameObject.Find("UIRoot/TipUIView") != null));
        Assert.Equal(tip, Host.Find("UIRoot/TipUIView/TipUI(Clone)/TextTip").GetComponent<Text>().text);
    }

    /// <summary>Records what it is handed; on its first notification it sends Then.</summary>
    class Probe : View
    {
        public int[] Ids;
        public int Then;
        public List<Notification> Got = new List<Notification>();
        /// <summary>
        /// A null Ids list registers for nothing, as the none probe shows.
        /// </summary>
        public override int[] NotificationList => Ids;

        public override void NotificationHandler(Notification notice)
        {
            Got.Add(notice);
            // Sends only on the first notification, so the chain does not repeat.
            if (Then != 0 && Got.Count == 1)
            {
                GameController<MainUIController>.Instance.SendNotification(Then);
            }
        }
    }

    static Probe Register(int then, params EUIEventID[] ids)
    {
        // Enum ids are converted to ints; a null params array stays null.
        var probe = new Probe { Ids = ids == null ? null : Array.ConvertAll(ids, id => (int)id), Then = then };
        MVCFacade.Instance.RegisterView(probe);
        return probe;
    }

    [Fact]
    public void AButtonNotifiesTheListeningViewsOnTheNextTick()
    {
        Host.Fresh();
        Host.StartToMenu();
        Probe back = Register((int)EUIEventID.TipUI_OK, EUIEventID.MainUI_OnBack, EUIEventID.TipUI_OK);
        Probe ok = Register(0, EUIEventID.TipUI_OK);
        Probe none = Register(0, null);

        StandIn.Click(Host.Find("UIRoot/MainUIView/MainUI(Clone)/Parent/ButtonBack"));
        // The click alone dispatches nothing, and the host is not called yet.
        Assert.Empty(back.Got);
        Assert.DoesNotContain("android_BackMain", Host.Log);

        Host.Frames(1);
        Assert.Equal((int)EUIEventID.MainUI_OnBack, Assert.Single(back.Got).Type);
        Assert.Contains("[android] android_BackMain", Host.Log);
        // The notification that a handler sends waits for the next tick.
        Assert.Empty(ok.Got);

        Host.Frames(1);
        // The back probe also listens for TipUI_OK, so it receives the notification it sent as its
        // second.
        Assert.Equal(2, back.Got.Count);
        Assert.Equal((int)EUIEventID.TipUI_OK, Assert.Single(ok.Got).Type);
        Assert.Empty(none.Got);
    }

    [Fact]
    public void EachRegistrationOfAButtonSendsItsOwnNotification()
    {
        Host.Fresh();
        Host.StartToMenu();
        Probe probe = Register(0, EUIEventID.MainUI_OnARSourceFlush);
        // The probe is registered a second time, yet each body reaches it once.
        MVCFacade.Instance.RegisterView(probe);
        Button button = new GameObject("Button").AddComponent<Button>();
        // Two listeners on one button, with different bodies.
        GameController<MainUIController>.Instance.AddUIEventListener(button, EUIEventID.MainUI_OnARSourceFlush, "a");
        GameController<MainUIController>.Instance.AddUIEventListener(button, EUIEventID.MainUI_OnARSourceFlush, "b");

        StandIn.Click(button.gameObject);
        Host.Frames(1);
        // One click sends both bodies, in the order the listeners were added.
        Assert.Equal(new object[] { "a", "b" }, probe.Got.ConvertAll(n => n.Body));
    }
}
