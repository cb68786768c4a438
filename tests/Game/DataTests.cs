/*
 * Checks how the main menu loads, shows and saves the pet record held by the pet server that
 * Host.PetServer sets up. The host's calls are driven as messages to PlatformHelper. Helpers build
 * a one-pet record, search the log, wait for the next shown reply, and read a level tile back as a
 * short code, so a whole map compares as one string. The cases cover the map drawn from a record,
 * level results and quitting mid-level, failed or silent pulls that show a tip and refresh the
 * token, an offline start, and a hidden cheat console that posts one field per valid line.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DataTests
{
    const string Tip = "UIRoot/TipUIView/TipUI(Clone)/";

    static string Pet(int morale, int current, int open, int unlock, string stars)
    {
        // The star string is padded with zeros to 30 digits, one per level, so "33333" marks only
        // levels 1 to 5.
        return "{\"1\":{\"mMorale\":" + morale + ",\"mGold\":0,\"currentLevel\":" + current + ",\"hadOpenLevel\":" + open
            + ",\"hadUnlockLevel\":" + unlock + ",\"startsNumList\":\"" + stars.PadRight(30, '0') + "\"}}";
    }

    static bool Log(string text)
    {
        // Searches the whole log since start-up, not just what follows an action.
        return Host.Log.Contains(text);
    }

    /// <summary>Does what the host or the player does and waits for the pet server's reply to be shown.</summary>
    static void Replied(Action act)
    {
        // Counting the replies before acting keeps the wait correct even when earlier replies are
        // already in the log.
        int replies = Host.Count("[android] android_UpdateRobotData");
        act();
        Assert.True(Host.RunUntil(() => Host.Count("[android] android_UpdateRobotData") > replies));
    }

    static void Send(string method, string arg = null)
    {
        Host.Find("PlatformHelper").SendMessage(method, arg);
    }

    static bool Bgm()
    {
        // First throws if no AudioSource has a clip named bg.
        return Host.Find("AudioController").GetComponents<AudioSource>().First(a => a.clip.name == "bg").isPlaying;
    }

    /// <summary>A tile as seen: Current, Open with its lit stars, Grey with its number sprite, or Locked.</summary>
    static string Tile(int level)
    {
        Transform t = Host.Find(Host.Tiles + (10000 + level)).transform;
        Func<string, string> sprite = path => t.Find(path).GetComponent<Image>().sprite.name;
        // The current level shows its Current marker without stars; any tile showing stars counts
        // as open.
        if (t.Find("Current").gameObject.activeSelf && !t.Find("Star").gameObject.activeSelf)
        {
            return "C";
        }
        if (t.Find("Star").gameObject.activeSelf)
        {
            // Counts which of the three star images use the lit sprite, so O2 is an open tile with
            // two lit stars.
            return "O" + Enumerable.Range(1, 3).Count(i => sprite("Star/ImageStar" + i) == "icon_star");
        }
        // Grey tiles report their number sprite and locked ones the lock icon's sprite.
        return t.Find("ImageNum").gameObject.activeSelf ? "G:" + sprite("ImageNum") : "L:" + sprite("Image_icon_gk");
    }

    [Fact]
    public void InitDataShowsTheLevelMapFromThePetServerAndBackLeaves()
    {
        Host.Fresh();
        // Morale 1500, current level 7, open 8, unlocked 10, and stars 3,2,1,0,3,2,1,0 for levels
        // 1 to 8.
        Host.PetServer(pets: Pet(1500, 7, 8, 10, "32103210"));
        Host.StartToMenu();
        Send("InitData");
        Assert.True(Bgm());
        // The waiting view is up while the pull is in flight and is gone two frames after the
        // reply is logged.
        Assert.NotNull(Host.Find("UIRoot/WaittingUIView"));
        Assert.True(Host.RunUntil(() => Log("[android] android_UpdateRobotData")));
        Host.Frames(2);
        Assert.Null(GameObject.Find("UIRoot/WaittingUIView"));

        Assert.Equal(30, Host.Find(Host.Tiles.TrimEnd('/')).transform.childCount);
        // Levels 1 to 6 and 8 are open with their stars. Level 7 is current, so its star digit 1
        // is not shown. Levels 9 and 10 are unlocked but unopened, so grey, and 11 to 30 are
        // locked.
        string expected = "O3 O2 O1 O0 O3 O2 C O0 G:bg_09_gray G:bg_10_gray " + string.Join(" ", Enumerable.Repeat("L:icon_gk_off_01", 20));
        Assert.Equal(expected, string.Join(" ", Enumerable.Range(1, 30).Select(Tile)));
        Assert.Equal("bg_07", Host.Find(Host.Tiles + "10007/ImageNum").GetComponent<Image>().sprite.name);
        // Morale 1500 is shown in thousands as 1K.
        Assert.Equal("1K", Host.Text(Host.Menu + "ButtonMorale/TextMorale"));
        // Chapter 2 (levels 6 to 10) holds 2 + 1 stars.
        Assert.Equal("3/15", Host.Text(Host.Menu + "ButtonARSource/TextARSourceNum"));
        // 3 of 15 chapter stars fills the slider to 0.2.
        Assert.Equal(0.2f, Host.Find(Host.Menu + "ButtonARSource/SliderARSource").GetComponent<Slider>().value, 4);
        Assert.Equal("icon_energy_02", Host.Find(Host.Menu + "ButtonARSource/ImageARSource").GetComponent<Image>().sprite.name);
        Assert.NotNull(Host.Find("UIRoot/GuideUIView"));

        StandIn.Click(Host.Find(Host.Menu + "ButtonBack"));
        Host.Frames(2);
        // Back reports to the host once and stops the bg music.
        Assert.Equal(1, Host.Count("[android] android_BackMain"));
        Assert.False(Bgm());
    }

    [Fact]
    public void LevelResultsPostTheirDeltasAndLeavingMidLevelCostsMorale()
    {
        Host.Fresh();
        Host.PetServer(pets: Pet(20, 6, 6, 10, "33333"));
        Host.StartToMenu();
        Replied(() => Send("InitData"));
        const string rest = ",mPowerBun=0,mPowerStone=0,mPowerMedic=0,mPlayFlower=0,mPlayAlbum=0,mPlaySong=0,mPowerBottle=0,mPowerCrystal=0,";

        // Passing the furthest open level opens the next one.
        StandIn.Click(Host.Find(Host.Tiles + "10006"));
        // The result's values are deltas: morale 20 - 3 = 17, gold 0 + 20 = 20, and level 6's 2
        // stars land in the sixth digit. Level 6 was the furthest open level, so the open level
        // rises to 7.
        Replied(() => Send("Receive_EndLevel", "stars=2,currentLevel=6,gold=20,mPowerBall=1" + rest + "mMorale=-3"));
        var pet = Host.Pet();
        Assert.Equal(new[] { 17, 20, 1, 6, 7, 10 }, new[] { "mMorale", "mGold", "mPowerBall", "currentLevel", "hadOpenLevel", "hadUnlockLevel" }.Select(k => (int)pet[k]));
        Assert.Equal("333332".PadRight(30, '0'), (string)pet["startsNumList"]);
        Assert.Equal("17", Host.Text(Host.Menu + "ButtonMorale/TextMorale"));
        // Chapter 2 now holds only level 6's 2 stars.
        Assert.Equal("2/15", Host.Text(Host.Menu + "ButtonARSource/TextARSourceNum"));
        Assert.Equal("O3", Tile(5));

        // Replaying a chapter's last level opens nothing more.
        StandIn.Click(Host.Find(Host.Tiles + "10005"));
        // Morale 17 - 2 = 15 and gold 20 + 5 = 25. Current becomes 5 while the open level stays 7.
        Replied(() => Send("Receive_EndLevel", "stars=3,currentLevel=5,gold=5,mPowerBall=0" + rest + "mMorale=-2"));
        pet = Host.Pet();
        Assert.Equal(new[] { 15, 25, 5, 7 }, new[] { "mMorale", "mGold", "currentLevel", "hadOpenLevel" }.Select(k => (int)pet[k]));

        // Leaving level 6 mid-way keeps its 2 stars and takes its phy (3) off morale.
        StandIn.Click(Host.Find(Host.Tiles + "10006"));
        Replied(() => Send("Receive_EndLevel"));
        pet = Host.Pet();
        // Morale 15 - 3 = 12, gold stays 25, and current goes back to 6.
        Assert.Equal(new[] { 12, 25, 6, 7, 10 }, new[] { "mMorale", "mGold", "currentLevel", "hadOpenLevel", "hadUnlockLevel" }.Select(k => (int)pet[k]));
        Assert.Equal("333332".PadRight(30, '0'), (string)pet["startsNumList"]);
    }

    [Theory]
    [InlineData("", 103010)]
    [InlineData("wrong", 103010)]
    [InlineData("500", 103011)]
    [InlineData("text", 103011)]
    public void FailedPullsShowATipRefreshTheTokenAfter5sAndOkLeaves(string kind, int tipText)
    {
        Host.Fresh();
        // The kind picks the token handed to the pet server, with X for wrong. Only the 500 and
        // text kinds also get a local HTTP server, which the using block disposes at the end and
        // which stays null otherwise. The token kinds share one tip id and the served kinds
        // another.
        Host.PetServer(token: kind == "wrong" ? "X" : kind == "" ? "" : "T");
        using HttpListener server = kind.Length > 0 && kind != "wrong" ? Serve(kind) : null;
        Host.StartToMenu();
        int shown = Host.Count("tipUIViewShow");
        Send("InitData");
        Assert.True(Host.RunUntil(() => Host.Count("tipUIViewShow") > shown));
        Assert.Equal(Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(tipText), Host.Text(Tip + "TextTip"));
        // The token refresh is logged between 4.8 and 5.2 seconds after the tip appears.
        Host.Run(4.8f);
        Assert.False(Log("[android] refreshToken"));
        Host.Run(0.4f);
        Assert.True(Log("[android] refreshToken"));

        // OK on this tip leaves the game: the tip closes, BackMain is logged and the bg music
        // stops.
        StandIn.Click(Host.Find(Tip + "ButtonOK"));
        Host.Frames(2);
        Assert.Null(GameObject.Find("UIRoot/TipUIView"));
        Assert.True(Log("[android] android_BackMain"));
        Assert.False(Bgm());
    }

    /// <summary>A pet API that answers 500, or 200 with an HTML page; STANDIN_URL_MAP points at it.</summary>
    static HttpListener Serve(string kind)
    {
        // Binds a free loopback port and answers on a background thread, so the game's request is
        // served while the case waits.
        int port = Host.FreePort();
        var server = new HttpListener();
        server.Prefixes.Add("http://127.0.0.1:" + port + "/");
        server.Start();
        new Thread(() =>
        {
            while (server.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is stopped by the using block, and returning
                // ends the thread.
                try { context = server.GetContext(); } catch (Exception) { return; }
                context.Response.StatusCode = kind == "500" ? 500 : 200;
                // Every request gets the same HTML body; only the status code differs.
                byte[] page = Encoding.UTF8.GetBytes("<html>busy</html>");
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        // Host.Map routes the pet API to this port.
        Host.Map(port);
        return server;
    }

    [Fact]
    public void NoAnswerIn20sShowsTheNetworkTipAndRefreshesTheToken()
    {
        Host.Fresh();
        Host.PetServer();
        // Port 0 lets the system choose the port. The listener takes connections but never reads
        // or answers, so the request just waits.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            Host.Map(((IPEndPoint)silent.LocalEndpoint).Port);
            Host.StartToMenu();
            Send("InitData");
            // No tip at 19.8 seconds; by 20.2 the network tip is up and the token refresh is
            // logged.
            Host.Run(19.8f);
            Assert.Null(GameObject.Find("UIRoot/TipUIView"));
            Host.Run(0.4f);
            Assert.Equal(Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(103011), Host.Text(Tip + "TextTip"));
            Assert.True(Log("[android] refreshToken"));
        }
        finally
        {
            // The listener is stopped even when an assertion fails.
            silent.Stop();
        }
    }

    [Fact]
    public void OfflineStartShowsTheNetworkTip()
    {
        Host.Fresh();
        // Set before start-up, so the game starts offline.
        Environment.SetEnvironmentVariable("STANDIN_OFFLINE", "1");
        Host.StartToMenu();
        Host.Frames(2);
        Assert.Equal(Singleton<LanguageHelper>.Instance.GetLanguageCfgTalkDes(103011), Host.Text(Tip + "TextTip"));
    }

    [Fact]
    public void HoldingTheHiddenButton10sOpensTheCheatConsoleWhoseLinesPostOneField()
    {
        Host.Fresh();
        Host.PetServer(pets: Pet(10, 1, 1, 5, ""));
        Host.StartToMenu();
        GameObject button = Host.Find("Canvas/ButtonInvincible");
        Action hold = () =>
        {
            StandIn.PointerDown(button);
            Host.Run(9.8f);
            Assert.Null(GameObject.Find("Canvas/PanelInvincible"));
            Host.Run(0.4f);
            StandIn.PointerUp(button);
        };
        hold();
        // The placeholder shows the pet's id from the record.
        Assert.Equal("ID:1", Host.Text("Canvas/PanelInvincible/InputField/Placeholder"));
        InputField field = Host.Find("Canvas/PanelInvincible/InputField").GetComponent<InputField>();

        // Each bad line gets 1.1 seconds of game time. A non-number, a missing end word, a double
        // space, an unknown field and a second number all leave no update and the panel open.
        foreach (string line in new[] { "gold 1x end", "gold 100", "gold  100 end", "coins 100 end", "hp 5 6 end" })
        {
            field.text = line;
            Host.Run(1.1f);
        }
        Assert.False(Log("Pet.Update"));
        Assert.NotNull(GameObject.Find("Canvas/PanelInvincible"));

        foreach (var (line, key, value) in new[] { ("gold 100 end", "mGold", 100), ("morale 7 end", "mMorale", 17),
            ("hp 3 end", "mHP", 3), ("hunger 4 end", "mHunger", 4), ("mood 5 end", "mSprit", 5) })
        {
            // A valid line closes the panel, so it is reopened with another hold; the first line
            // finds it still open.
            if (GameObject.Find("Canvas/PanelInvincible") == null)
            {
                hold();
            }
            field = Host.Find("Canvas/PanelInvincible/InputField").GetComponent<InputField>();
            // Morale starts at 10, so "morale 7" ending at 17 shows that morale is added to;
            // "mood" writes mSprit.
            Replied(() => field.text = line);
            Assert.Null(GameObject.Find("Canvas/PanelInvincible"));
            Assert.Equal(value, (int)Host.Pet()[key]);
        }
    }
}
