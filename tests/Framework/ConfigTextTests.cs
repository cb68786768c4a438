/*
 * Loads config and text tables through the game's models and TextHelper and checks lookup,
 * replacement and failed loads. TestModel and TestCfg give a model and a row type that read the
 * test tables, and TestCfg counts its OnComplete calls in a static field. The game's own tables
 * are read after Host.Start("Game"). The test tables are read by explicit LoadConfig and
 * LoadAllText calls.
 */
using System.Collections.Generic;
using GameCore;
using Xunit;

/// <summary>
/// Config tables and text tables; the data under tests/Data is copied to Resources/Tests.
/// </summary>
public class ConfigTextTests
{
    public class TestModel : GameModel<TestModel> { }

    public class TestCfg : AbstractConfig
    {
        /// <summary>
        /// This counter is static, so it counts across every row and every load until it is set
        /// back to zero.
        /// </summary>
        public static int completed;
        int id;
        public string v;
        public override void OnComplete() { completed++; }
        /// <summary>
        /// Rows are keyed by the private id rendered as text.
        /// </summary>
        public override string Key { get { return id.ToString(); } }
    }

    [Fact]
    public void TheModelsLoadTheirTablesAtStartAndFindEntriesByKey()
    {
        Host.Fresh();
        Host.Start("Game");
        MainUIModel model = GameModel<MainUIModel>.Instance;
        Assert.True(model.GetConfig(out LevelCfg level, 10001));
        // An int key and a string key must return the same instance.
        Assert.True(model.GetConfig(out LevelCfg same, "10001") && ReferenceEquals(level, same));
        Assert.False(model.GetConfig(out level, 99999));
        Assert.Null(level);
        Assert.True(model.getAllConfig(out List<LevelCfg> all) && all.Count == 30);
        // Of the 30 level rows, the filter on keys ending in 0 keeps 3.
        Assert.True(model.getAllConfig(out List<LevelCfg> tens, c => c.Key.EndsWith("0")) && tens.Count == 3);
        // Each model keeps its own tables.
        Assert.False(model.getAllConfig(out List<SystemOpenCfg> none));
        // A type never loaded into this model gives false and a null list, unlike the emptied
        // table in the next test, which gives true and an empty list.
        Assert.Null(none);
        Assert.True(SystemOpenModel.Instance.getAllConfig(out List<SystemOpenCfg> open) && open.Count > 0);
    }

    [Fact]
    public void ADuplicateKeyKeepsTheFirstAndALoadReplacesTheTable()
    {
        Host.Fresh();
        TestCfg.completed = 0;
        var model = new TestModel();
        model.LoadConfig<TestCfg>("Tests/Configs/Dup");
        // OnComplete ran three times for the Dup table, yet key 1 still reads the first value.
        Assert.Equal(3, TestCfg.completed);
        Assert.True(model.GetConfig(out TestCfg cfg, 1));
        Assert.Equal("first", cfg.v);
        // Loading Empty replaces the whole table, so the rows from Dup are gone rather than
        // merged.
        model.LoadConfig<TestCfg>("Tests/Configs/Empty");
        Assert.False(model.GetConfig(out cfg, 2));
        Assert.True(model.getAllConfig(out List<TestCfg> list));
        Assert.Empty(list);
    }

    [Fact]
    public void TextFilesLoadPerEnumValueAndFormatTheirArguments()
    {
        Host.Fresh();
        TextHelper.Instance.LoadAllText("Tests/Text", typeof(NoticeCfg));
        TextFile sys = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);
        // A later duplicate wins, spaces and '\r' are trimmed, a value keeps a second '='.
        Assert.Equal("Pet Rex has 3 stars", sys.GetText("title", "Rex", 3));
        Assert.Equal("a=b", sys.GetText("url"));
        // An absent key gives null, not an empty string.
        Assert.Null(sys.GetText("nope"));
        // Socket.txt ends with a newline: the blank line after it is skipped.
        Assert.Equal("Connection lost", TextHelper.Instance.GetTextFile((int)NoticeCfg.Socket).GetText("lost"));
    }

    [Fact]
    public void ABadTextLineAbortsTheWholeLoad()
    {
        Host.Fresh();
        TextHelper.Instance.LoadAllText("Tests/Bad", typeof(NoticeCfg));
        // One bad line leaves both files unloaded, including the Socket file that loads in the
        // previous test.
        Assert.Null(TextHelper.Instance.GetTextFile((int)NoticeCfg.Socket));
        Assert.Null(TextHelper.Instance.GetTextFile(EDynamicTextID.Sys));
        Assert.Contains("no equals here", Host.Log);
    }
}
