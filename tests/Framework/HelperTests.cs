using System.Collections.Generic;
using System.IO;
using System.Threading;
using GameCore;
using GameString;
using UnityEngine;
using Xunit;

/// <summary>
/// HttpsHelper download and the helpers.
/// </summary>
public class HelperTests
{
    [Fact]
    public void DownFileByWWWSavesTheBytesOfAFileOrHttpUrl()
    {
        string dir = Host.Fresh();
        Directory.CreateDirectory(dir);
        File.WriteAllBytes(Path.Combine(dir, "a.bin"), new byte[] { 1, 2, 3 });
        // Where the helper saves (a Windows path: a plain file name here).
        string saved = new FileInfo(@"D:\test.rar").FullName;
        // Every download writes the same path, so each step checks the content rather than whether
        // the file exists.
        try
        {
            HttpsHelper.Instance.DownFileByWWW("file://" + Path.Combine(dir, "a.bin"));
            Assert.True(Host.RunUntil(() => File.Exists(saved)));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(saved));
            // A failed download keeps the file.
            HttpsHelper.Instance.DownFileByWWW("file://" + Path.Combine(dir, "missing.bin"));
            // The read fails in real time; the frames after it let the coroutine end.
            Thread.Sleep(300);
            Host.Frames(2);
            // The missing source leaves the earlier bytes in place.
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(saved));
            Host.PetServer();
            HttpsHelper.Instance.DownFileByWWW("https://pet-api.example/index.php?s=Pet.GetPet");
            // The server's error body is saved as it comes, so a 401 response still overwrites the
            // file.
            Assert.True(Host.RunUntil(() => File.ReadAllText(saved) == "{\"ret\":401,\"data\":false}"));
        }
        finally
        {
            // The saved path lies outside the temporary folder, so it is removed here even when an
            // assertion fails.
            File.Delete(saved);
        }
    }

    [Fact]
    public void HelpersGiveTextsPropsNumbersSpeedsLogsAndKeptValues()
    {
        Host.Fresh();
        Host.StartToMenu();
        LanguageHelper language = Singleton<LanguageHelper>.Instance;
        Assert.Equal("Forest Gate", language.GetLanguageCfgTalkDes(101001));
        // The count comes back through out from the dictionary's 4, and the path ends in the
        // current language.
        Assert.Equal("prop_bun_en", Singleton<ConfigHelper>.Instance.GetPropImagePath(out int count, new Dictionary<string, int> { { "30002", 4 } }));
        Assert.Equal(4, count);
        language.CurrentLanguageType = LanguageType.Chinese;
        Assert.Equal("森林入口", language.GetLanguageCfgTalkDes("101001"));
        Assert.Equal("prop_bun_cn", Singleton<ConfigHelper>.Instance.GetPropImagePath(out count, new Dictionary<string, int> { { "30002", 4 } }));
        // An entry with no music path gives an empty string, while an unknown id gives null.
        Assert.Equal("", language.GetLanguageCfgMusicPath(101001));
        Assert.Null(language.GetLanguageCfgTalkDes(1));

        // 999 stays as digits, and 1999 gives 1K, so the thousands are cut, not rounded.
        Assert.Equal(("999", "1K"), (Singleton<FunctionHelper>.Instance.GetNumToStringAbbreviations(999), Singleton<FunctionHelper>.Instance.GetNumToStringAbbreviations(1999)));
        string token = " a b\tc\n";
        ArithmeticHelper.Instance.FilterStringAllSpace(ref token);
        Assert.Equal("abc", token);
        Assert.True(ArithmeticHelper.Instance.isNumberic("-12", out int value) && value == -12);
        Assert.Equal((1f, 0.75f, -0.5f), (Speed.MoveSpeed(EMapLayer.MapSky), Speed.MoveSpeed(EMapLayer.MapFarView), Speed.MoveSpeed(EMapLayer.MapNearView)));
        Debuger.Debug("gold {0}", 5);
        // The doubled braces come out single, so the message goes through string formatting even
        // without arguments.
        Debuger.Error("lost {{0}}");
        Assert.Matches(@"\[log\] \[\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\] gold 5", Host.Log);
        Assert.Matches(@"\[error\] \[.*\] lost \{0\}", Host.Log);

        LocalCacheHelper.AddCache("Kept", 3);
        StandIn.Reset();
        // The value survives StandIn.Reset, and a key never stored reads 0.
        Assert.Equal((3, 0), (LocalCacheHelper.GetCacheToInt("Kept"), LocalCacheHelper.GetCacheToInt("Never")));
    }
}
