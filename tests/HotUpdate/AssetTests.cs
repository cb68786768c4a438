/*
 * Exercises the game's asset loading on a fresh engine from Host.Fresh. It covers ResHelper
 * loading from Resources and from bundle zips built with HotUpdateTests.Bundle, and WWWHelper
 * coroutines run on a throwaway UpdateCfg object whose frames Host.RunUntil advances. It also
 * covers AssetBundlesManager copying bundles out of a streaming folder, and the expiry of
 * ResCacheManager and ResCache entries. Cache internals are reached by reflection: Entries reads
 * the private resDict and Idle backdates an entry's lastActiveTime, so expiry is tested without
 * waiting. Every test calls Host.Fresh first, which clears singletons such as
 * ResCacheManager.Instance that would otherwise carry entries over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GameCore;
using UnityEngine;
using Xunit;

/// <summary>
/// ResHelper, WWWHelper and AssetBundlesManager loading, and the ResCacheManager / ResCache rules.
/// </summary>
public class AssetTests
{
    /// <summary>
    /// A Resources path whose last segment names the clones (MyPrefabs(Clone)) and the asset
    /// WWWHelper asks for.
    /// </summary>
    const string MyPrefabs = "Prefabs/MyPrefabs";

    [Fact]
    public void ResHelperLoadsPrefabsAndSprites()
    {
        string data = Host.Fresh();
        // With default arguments LoadPrefab instantiates, so the result is the active clone that
        // GameObject.Find returns.
        GameObject clone = ResHelper.LoadPrefab(MyPrefabs);
        Assert.Same(clone, GameObject.Find("MyPrefabs(Clone)"));
        // cache true loads through ResCacheManager, which keeps it; Instantiate false gives the asset.
        GameObject asset = ResHelper.LoadPrefab(MyPrefabs, true, false);
        Assert.Same(Resources.Load(MyPrefabs), asset);
        // Get with false only reads the cache and returns null on a miss, as the cache test below
        // shows, so this proves that LoadPrefab with cache true stored the asset.
        Assert.Same(asset, ResCacheManager.Instance.Get<GameObject>(MyPrefabs, false));
        Assert.Equal("icon_star", ResHelper.LoadSprite("icon_star").name);
        // A missing sprite gives null rather than an exception.
        Assert.Null(ResHelper.LoadSprite("no_such_sprite"));

        // Writes Resources.assetbundle into the data path: a zip with one Star.prefab entry whose
        // text declares a root Star with a SpriteRenderer.
        HotUpdateTests.Bundle(data, "Resources", "Star.prefab", Encoding.UTF8.GetBytes("Star: SpriteRenderer\n"));
        Assert.Equal("Star", ResHelper.AssetBundleLoad<SpriteRenderer>("Star").sprite.name);
        // The component comes from the bundle's asset without any instance being placed in the
        // scene, so nothing named Star is active.
        Assert.Null(GameObject.Find("Star"));
    }

    [Fact]
    public void WWWHelperHandsItsHandlerAnInstance()
    {
        string data = Host.Fresh();
        HotUpdateTests.Bundle(data, "Pets", "Pet.prefab", Encoding.UTF8.GetBytes("Pet: RectTransform\n"));
        var got = new List<GameObject>();
        // Coroutines need a MonoBehaviour to run on; UpdateCfg is used only as that host, and
        // Host.RunUntil steps the frames that advance them.
        MonoBehaviour runner = new GameObject("Runner").AddComponent<UpdateCfg>();
        runner.StartCoroutine(WWWHelper.LoadPrefab("Pets", "Pet", got.Add));
        // No bundle exists for this path, and the fourth argument true routes the load through the
        // cache, which the last assertion checks.
        runner.StartCoroutine(WWWHelper.LoadPrefab(MyPrefabs, "MyPrefabs", got.Add, true));
        // Both loads run at once; the log is the failure message, so a timeout shows what the run
        // printed.
        Assert.True(Host.RunUntil(() => got.Count == 2), Host.Log);
        Assert.Same(GameObject.Find("Pet(Clone)"), got.Single(g => g.name == "Pet(Clone)"));
        Assert.Same(GameObject.Find("MyPrefabs(Clone)"), got.Single(g => g.name == "MyPrefabs(Clone)"));
        Assert.NotNull(ResCacheManager.Instance.Get<GameObject>(MyPrefabs, false));

        // The bundle was unloaded, so it loads again; a missing bundle or asset hands over null.
        var again = new List<string>();
        // Three cases in turn: the real bundle again, a bundle file that does not exist, and an
        // existing bundle without the named asset.
        foreach (var (path, name) in new[] { ("Pets", "Pet"), ("NoBundle", "Pet"), ("Pets", "NoAsset") })
        {
            // Waiting on the count rather than on a non-null result lets a failing load's null
            // callback count as an answer.
            int before = again.Count;
            runner.StartCoroutine(WWWHelper.LoadPrefab(path, name, go => again.Add(go == null ? null : go.name)));
            Assert.True(Host.RunUntil(() => again.Count > before), Host.Log);
        }
        Assert.Equal(new[] { "Pet(Clone)", null, null }, again);
    }

    /// <summary>A bundle is copied from the streaming assets once; PlayerPrefs remembers it.</summary>
    [Fact]
    public void MoveAssetBundleCopiesEachBundleOnce()
    {
        string data = Host.Fresh();
        // A streaming folder beside the unique data path, so every run gets its own.
        string streaming = Directory.CreateDirectory(data + "-streaming").FullName;
        Environment.SetEnvironmentVariable("STANDIN_STREAMING_PATH", streaming);
        // Distinct contents identify which file a copy came from.
        File.WriteAllText(Path.Combine(streaming, "AddPrefabs.assetbundle"), "dll");
        File.WriteAllText(Path.Combine(streaming, "MyPrefabs.assetbundle"), "v1");
        // Its paths are fixed when it is made: make one for this test's paths.
        foreach (string name in new[] { "assetBundlePath", "streamingAssetsPath" })
        {
            ((IDictionary)typeof(AssetBundlesManager).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        }
        // Host.Fresh skips AssetBundlesManager when clearing singletons, so the test builds one
        // through the non-public constructor after clearing the static path tables, letting it
        // take its paths from the environment set above.
        var manager = (AssetBundlesManager)Activator.CreateInstance(typeof(AssetBundlesManager), true);
        MonoBehaviour runner = new GameObject("Runner").AddComponent<UpdateCfg>();
        runner.StartCoroutine(manager.MoveAssetBundle());
        // The PlayerPrefs key for MyPrefabs.assetbundle is the sign that the copy pass has run.
        Assert.True(Host.RunUntil(() => PlayerPrefs.HasKey("MyPrefabs.assetbundle")));
        Assert.Equal("dll", File.ReadAllText(Path.Combine(data, "AddPrefabs.assetbundle")));
        // The source becomes v2 and the pass runs again; the copy still reads v1 because the
        // remembered key makes the manager leave it alone.
        File.WriteAllText(Path.Combine(streaming, "MyPrefabs.assetbundle"), "v2");
        runner.StartCoroutine(manager.MoveAssetBundle());
        Host.Frames(5);
        Assert.Equal("v1", File.ReadAllText(Path.Combine(data, "MyPrefabs.assetbundle")));
    }

    [Fact]
    public void CacheKeepsOnlyLoadedAssetsOfTheirType()
    {
        Host.Fresh();
        ResCacheManager cache = ResCacheManager.Instance;
        // An empty cache asked with false returns null without loading.
        Assert.Null(cache.Get<GameObject>(MyPrefabs, false));
        // A null load (a prefab is no TextAsset) is not cached, so the next Get loads.
        Assert.Null(cache.Get<TextAsset>(MyPrefabs));
        // This load uses the default, which loads on a miss; the result is the same object
        // Resources.Load gives and is returned to later reads. Asking for it as TextAsset still
        // yields null.
        GameObject prefab = cache.Get<GameObject>(MyPrefabs);
        Assert.Same(Resources.Load(MyPrefabs), prefab);
        Assert.Same(prefab, cache.Get<GameObject>(MyPrefabs, false));
        Assert.Null(cache.Get<TextAsset>(MyPrefabs));
    }

    [Fact]
    public void EntriesAreSweptAfterFiveIdleMinutes()
    {
        Host.Fresh();
        // BehaviourHelper runs the sweep; its Update is called by hand below instead of through
        // frames.
        BehaviourHelper.Instance.Init();
        ResCacheManager cache = ResCacheManager.Instance;
        string star = "AtlasSprite/icon_star";
        cache.Get<GameObject>(MyPrefabs);
        cache.Get<GameObject>(star);
        IDictionary entries = Entries(typeof(ResCacheManager), cache);
        // 301 seconds idle is past the five-minute limit and 299 is under it, so one sweep drops
        // MyPrefabs and keeps the star.
        Idle(entries, MyPrefabs, 301);
        Idle(entries, star, 299);
        BehaviourHelper.Instance.Update();
        Assert.Null(cache.Get<GameObject>(MyPrefabs, false));
        Assert.NotNull(cache.Get<GameObject>(star, false));
        // An access restarts the idle time.
        Idle(entries, star, 400);
        // This read touches the entry and resets its lastActiveTime, so the 400 seconds set just
        // before no longer count at the next sweep.
        cache.Get<GameObject>(star, false);
        BehaviourHelper.Instance.Update();
        Assert.NotNull(cache.Get<GameObject>(star, false));

        // ResCache keeps a missing path too, until it expires.
        IDictionary kept = Entries(typeof(ResCache), null);
        Assert.Null(ResCache.Get("No/Such"));
        Assert.True(kept.Contains("No/Such"));
        Idle(kept, "No/Such", 301);
        ResCache.CheckExprie();
        Assert.False(kept.Contains("No/Such"));
    }

    /// <summary>
    /// Reads the private resDict, static or instance, from the given owner.
    /// </summary>
    static IDictionary Entries(Type type, object owner) =>
        (IDictionary)type.GetField("resDict", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).GetValue(owner);

    /// <summary>Stamps the entry as last used the given seconds ago.</summary>
    static void Idle(IDictionary entries, string path, int seconds)
    {
        object res = entries[path];
        // lastActiveTime is in milliseconds on the TickCount clock: 301 seconds places it 301000
        // ms before now.
        res.GetType().GetField("lastActiveTime", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(res, Environment.TickCount - seconds * 1000);
    }
}
