/*
 * BeginController waits for LoadAssetBundle to finish, then switches to the "Main" scene.
 * LoadAssetBundle fills two static path tables, copies each bundle, then loads the raw assembly
 * bytes from every bundle marked as a DLL and keeps the resulting assemblies by bundle file name.
 * It raises the static Done flag only after both steps, which is what BeginController polls.
 * GetType answers type lookups from those stored assemblies, so it returns null until loading is
 * done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeginController : MonoBehaviour
{
    void Start()
    {
        print(Application.persistentDataPath);
        StartCoroutine(Loading());
    }

    /// <summary>
    /// 判断资源是否加载完毕,直接写在Start中，场景跳转会导致Begin场景中 的协程不执行
    /// </summary>
    /// <returns></returns>
    public IEnumerator Loading()
    {
        // Polls every 0.2 seconds; Done is only ever set to true in this code, so the wait ends at
        // most one poll after loading completes.
        while (!LoadAssetBundle.Done)
        {
            yield return new WaitForSeconds(0.2f);
        }
        // The "Main" scene must be listed in the build settings for LoadLevel to find it.
        Application.LoadLevel("Main");
    }
}
public class LoadAssetBundle : UpdateCfg
{

    /// <summary>
    /// 存储加载AB包的路径
    /// </summary>
    private static Dictionary<string, AssetBundleCls> streamingAssetsPath = new Dictionary<string, AssetBundleCls>();

    /// <summary>
    /// 存储本地AB包的路径
    /// </summary>
    private static Dictionary<string, AssetBundleCls> assetBundlePath = new Dictionary<string, AssetBundleCls>();

    /// <summary>
    /// 存储程序集ProjectDLL里面的dll文件名字：MeltaVex、MeltaVexDLL
    /// </summary>
    private static List<string> DllNameList = new List<string>();

    /// <summary>
    /// 加载后存储程序集 BLL、DLL、Mixture的文件名用来获取程序集
    /// </summary>
    private static Dictionary<string, System.Reflection.Assembly> assemblies = new Dictionary<string, System.Reflection.Assembly>();

    /// <summary>
    /// Static, so it stays true across scene loads once set.
    /// </summary>
    public static bool Done = false;

    void Start()
    {
        StartCoroutine(UpdateAssetBundle());
    }

    /// <summary>
    /// 从存储资源的位置拷贝文件到本地路径
    /// 并且把dll文件也
    /// </summary>
    /// <returns></returns>
    private IEnumerator UpdateAssetBundle()
    {
        // Both tables must be filled before the coroutines below read them; the dictionaries are
        // static and use Add, so a second run in the same process throws on the duplicate keys.
        InitialStreamingAssetsPath();
        RecordNeedInitialAssetBundles();
        //根据存储AB包信息的字典文件把dll的assembly存储在程序集字典中
        yield return StartCoroutine(DownloadAssetBundle());
        yield return StartCoroutine(BufferDllResources());
        Done = true;
        yield return Done;
    }

    /// <summary>
    /// 加载成功后把存储UpdateAssetBundle协程返回，继续向下走到Begin
    /// 加载AB包，并把里面的Assembly存储到assemblies字典里面 ，以备加载MainBase的Type使用
    /// </summary>
    /// <returns></returns>
    public IEnumerator BufferDllResources()
    {
        // Only entries with IsDll true are loaded, so of the two registered bundles only
        // "AddPrefabs.assetbundle" goes through this loop.
        foreach (var fileName in assetBundlePath.Keys)
        {
            string path = assetBundlePath[fileName].Path + "/" + fileName;
            if (!string.IsNullOrEmpty(path) && assetBundlePath[fileName].IsDll == true)
            {
                if (System.IO.File.Exists(path.Replace("file://", string.Empty)))
                {
                    using (WWW w = new WWW(path))
                    {
                        while (!w.isDone)
                        {
                            yield return null;
                        }
                        if (w.error == null && w.size != 0)
                        {
                            AssetBundle assetBundle = w.assetBundle;

                            if (assetBundle != null)
                            {
                                // The text asset is named after the file name up to its first dot,
                                // e.g. "AddPrefabs.assetbundle" gives "AddPrefabs".
                                TextAsset text = assetBundle.LoadAsset<TextAsset>(fileName.Split('.')[0]);

                                // The text asset's bytes are a compiled assembly, loaded into the
                                // current domain from memory.
                                System.Reflection.Assembly ass = System.Reflection.Assembly.Load(text.bytes);

                                // Keyed by the full file name with extension, which is why GetType
                                // appends ".assetbundle" to its argument.
                                assemblies[fileName] = ass;
                                assetBundle.Unload(false);

                            }
                        };
                    }
                }
                else
                {
                    path = streamingAssetsPath[fileName].Path + "/" + fileName;
                    using (WWW w = new WWW(path))
                    {
                        while (!w.isDone)
                        {
                            yield return null;
                        }
                        if (w.error == null && w.size != 0)
                        {
                            AssetBundle assetBundle = w.assetBundle;

                            if (assetBundle != null)
                            {
                                TextAsset text = assetBundle.LoadAsset<TextAsset>(fileName.Split('.')[0]);

                                System.Reflection.Assembly ass = System.Reflection.Assembly.Load(text.bytes);

                                assemblies[fileName] = ass;
                                assetBundle.Unload(false);

                            }
                        };
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// 拷贝资源
    /// </summary>
    /// <returns></returns>
    private IEnumerator DownloadAssetBundle()
    {
        // Reads each bundle from its assetBundlePath location and, when it opens as a valid
        // bundle, writes its bytes to persistentDataPath under the same file name.
        foreach (var fileName in assetBundlePath.Keys)
        {
            string path = assetBundlePath[fileName].Path + "/" + fileName;

            using (WWW w = new WWW(path))
            {
                while (!w.isDone)
                {
                    yield return null;
                }
                // A file that fails to load or is not a bundle is skipped without writing
                // anything.
                if (w.error == null && w.assetBundle != null)//当拷贝的时候说明文件是不在本机的，但是加载的时候1本机、2streamingAssetsPath
                {
                    string destFile = Application.persistentDataPath + "/" + fileName;
                    if (System.IO.File.Exists(assetBundlePath[fileName].Path)) System.IO.File.Delete(assetBundlePath[fileName].Path);
                    System.IO.FileStream fs = System.IO.File.Create(destFile);
                    fs.Write(w.bytes, 0, w.bytes.Length);
                    fs.Close();
                    // Unloading here lets BufferDllResources load the same bundle again, since
                    // Unity will not hold one bundle loaded twice.
                    w.assetBundle.Unload(false);
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// 记录AB包文件资源存储的位置，方便拷贝资源
    /// </summary>
    private void RecordNeedInitialAssetBundles()
    {
        if (native || AnalogMobileEnvironment)
        {
            assetBundlePath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = "file:///" + Application.persistentDataPath, IsDll = true });
            assetBundlePath.Add(ABName.Prefabs, new AssetBundleCls() { Path = "file:///" + Application.persistentDataPath, IsDll = false });
        }
        else
        {
            assetBundlePath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = "file://" + Application.persistentDataPath, IsDll = true });
            assetBundlePath.Add(ABName.Prefabs, new AssetBundleCls() { Path = "file://" + Application.persistentDataPath, IsDll = false });
        }
    }

    private void InitialStreamingAssetsPath()
    {
        if (native || AnalogMobileEnvironment)
        {
            streamingAssetsPath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = "file:///" + Application.streamingAssetsPath, IsDll = true });
            streamingAssetsPath.Add(ABName.Prefabs, new AssetBundleCls() { Path = "file:///" + Application.streamingAssetsPath, IsDll = false });
        }
        else
        {
            // In a release build the streaming folder is used as given, with no scheme added.
            streamingAssetsPath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = Application.streamingAssetsPath, IsDll = true });
            streamingAssetsPath.Add(ABName.Prefabs, new AssetBundleCls() { Path = Application.streamingAssetsPath, IsDll = false });
        }
    }

    /// <summary>
    /// 通过assetBundleName找到assemblies中对应的程序集，然后获取其中class的类型
    /// 比如类的名字类型:(MainController:UnityEngine.MonoBehaviour)
    /// </summary>
    /// <param name="assetBundleName"></param>
    /// <param name="className"></param>
    /// <returns></returns>
    public static Type GetType(string assetBundleName, string className)
    {
        Type type = null;

        // For example ("AddPrefabs", "ChangeLabelController") looks up the key
        // "AddPrefabs.assetbundle".
        assetBundleName += ".assetbundle";

        if (assemblies.ContainsKey(assetBundleName))
        {
            System.Reflection.Assembly ass = assemblies[assetBundleName];

            if (ass != null)
            {
                // Returns null when the assembly holds no type with this name; className must be
                // the full name including any namespace.
                type = ass.GetType(className);
            }
        }

        return type;
    }
}
