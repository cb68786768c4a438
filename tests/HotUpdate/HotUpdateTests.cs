using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The Begin start loads the assembly and the prefab from the bundles, or (native) takes both from the program.
/// </summary>
public class HotUpdateTests
{
    /// <summary>
    /// The bundles' assembly is a copy of Assembly-CSharp (it holds ChangeLabelController), loaded as another
    /// assembly; the bundle's MyPrefabs has a child the shipped prefab lacks.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void BeginAddsTheBundlesComponentWhichInstantiatesTheBundlesPrefab(bool inStreamingAssets)
    {
        string dir = Fresh();
        if (inStreamingAssets)
        {
            dir += "-streaming";
            Environment.SetEnvironmentVariable("STANDIN_STREAMING_PATH", dir);
        }
        Bundle(dir, "AddPrefabs", "AddPrefabs.bytes", File.ReadAllBytes(typeof(ChangeLabelController).Assembly.Location));
        Bundle(dir, "MyPrefabs", "MyPrefabs.prefab", Encoding.UTF8.GetBytes("MyPrefabs: RectTransform\n  FromBundle: RectTransform\n"));
        Host.Start("Begin");
        Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/MyPrefabs(Clone)") != null), Host.Log);
        Assert.True(LoadAssetBundle.Done);
        Assert.NotNull(Host.Find("UI Root/MyPrefabs(Clone)/FromBundle"));
        Type loaded = LoadAssetBundle.GetType("AddPrefabs", "ChangeLabelController");
        Assert.NotSame(typeof(ChangeLabelController).Assembly, loaded.Assembly);
        Assert.NotNull(Host.Find("UI Root").GetComponent(loaded));
        // The loaded assembly's own BufferPool keeps the prefab asset.
        object kept = loaded.Assembly.GetType("BufferPool").GetMethod("GetGameObj").Invoke(null, new object[] { "MyPrefabs" });
        Assert.NotNull(((GameObject)kept).transform.Find("FromBundle"));
        // With the bundle gone, a second request is served from BufferPool.
        File.Delete(Path.Combine(dir, "MyPrefabs.assetbundle"));
        File.Delete(Path.Combine(Application.persistentDataPath, "MyPrefabs.assetbundle"));
        Host.Find("UI Root").AddComponent(loaded);
        Assert.True(Host.RunUntil(() => Host.Find("UI Root").transform.childCount == 2), Host.Log);
    }

    [Fact]
    public void NativeTakesTheTypeFromAssemblyCSharpAndThePrefabFromResources()
    {
        Fresh();
        UpdateCfg.native = true;
        try
        {
            Host.Start("Begin");
            Assert.True(Host.RunUntil(() => GameObject.Find("UI Root/MyPrefabs(Clone)") != null), Host.Log);
            Assert.NotNull(Host.Find("UI Root").GetComponent<ChangeLabelController>());
            Assert.NotNull(Host.Find("UI Root/MyPrefabs(Clone)/Text"));
        }
        finally
        {
            UpdateCfg.native = false;
        }
    }

    /// <summary>A zip holding one entry: a bundle in the stand-in's format.</summary>
    internal static void Bundle(string dir, string bundle, string entry, byte[] data)
    {
        Directory.CreateDirectory(dir);
        using ZipArchive zip = ZipFile.Open(Path.Combine(dir, bundle + ".assetbundle"), ZipArchiveMode.Create);
        using Stream s = zip.CreateEntry(entry).Open();
        s.Write(data);
    }

    /// <summary>Host.Fresh, and LoadAssetBundle as a new process has it (its statics survive Fresh).</summary>
    static string Fresh()
    {
        string data = Host.Fresh();
        LoadAssetBundle.Done = false;
        foreach (string name in new[] { "streamingAssetsPath", "assetBundlePath", "assemblies" })
        {
            ((IDictionary)typeof(LoadAssetBundle).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        }
        return data;
    }
}
