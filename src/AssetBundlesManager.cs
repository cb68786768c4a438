/*
 * Maps each bundle file name to a folder in persistent data and in streaming assets, copies
 * bundles from streaming assets into persistent data, and loads single assets from bundles in
 * coroutines. The single static instance builds both tables when the class is first used, reading
 * the UpdateCfg flags at that moment, so later flag changes do not alter the paths.
 * MoveAssetBundle should finish before GetObj runs, because GetObj prefers the persistent copy and
 * only falls back to streaming assets when that file is missing. Loaded assets go into BufferPool
 * and reach the caller through a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;

//加载AssetBundle包的管理器
public class AssetBundlesManager : UpdateCfg
{
    /// <summary>
    /// Keyed by bundle file name; each entry holds the persistent data folder as a URL and whether
    /// the bundle carries a DLL.
    /// </summary>
    private static Dictionary<string, AssetBundleCls> assetBundlePath = new Dictionary<string, AssetBundleCls>();
    private static Dictionary<string, AssetBundleCls> streamingAssetsPath = new Dictionary<string, AssetBundleCls>();
    private static AssetBundlesManager instance = new AssetBundlesManager();

    private AssetBundlesManager()
    {
        InitialAssetBundlePath();
        InitialStreamingAssetsPath();
    }

    void Start()
    {

    }

    public static AssetBundlesManager Instance
    {
        get { return instance; }
    }

    private void InitialAssetBundlePath()
    {
        if (native || AnalogMobileEnvironment)//原生开发环境,加载路径
        {
            assetBundlePath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = "file:///" + Application.persistentDataPath, IsDll = true });//AddPrefabs存储ChangeLabel脚本，是个脚本类型的AssetBundle包，用TextAsset的方式加载
            assetBundlePath.Add(ABName.Prefabs, new AssetBundleCls() { Path = "file:///" + Application.persistentDataPath, IsDll = false });
        }
        else//发布模式加载文件路径
        {
            assetBundlePath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = "file://" + Application.persistentDataPath, IsDll = true });
            assetBundlePath.Add(ABName.Prefabs, new AssetBundleCls() { Path = "file://" + Application.persistentDataPath, IsDll = false });
        }
    }

    private void InitialStreamingAssetsPath()
    {
        if (native || AnalogMobileEnvironment)//原生开发环境,加载路径
        {
            streamingAssetsPath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = "file:///" + Application.streamingAssetsPath, IsDll = true });
            streamingAssetsPath.Add(ABName.Prefabs, new AssetBundleCls() { Path = "file:///" + Application.streamingAssetsPath, IsDll = false });
        }
        else//发布模式加载文件路径
        {
            streamingAssetsPath.Add("AddPrefabs.assetbundle", new AssetBundleCls() { Path = Application.streamingAssetsPath, IsDll = true });
            streamingAssetsPath.Add(ABName.Prefabs, new AssetBundleCls() { Path = Application.streamingAssetsPath, IsDll = false });
        }
    }

    /// <summary>
    /// 将AB包文件从streamingAssetsPath拷贝到persistentDataPath
    /// </summary>
    /// <returns></returns>
    public IEnumerator MoveAssetBundle()
    {
        // Keys are bundle file names, so "MyPrefabs.assetbundle" is read from the streaming folder
        // and written to persistentDataPath/MyPrefabs.assetbundle.
        foreach (var fileName in streamingAssetsPath.Keys)
        {
            // The PlayerPrefs key is the file name itself; once it is set to 1, that bundle is not
            // copied again in later runs.
            if (!PlayerPrefs.HasKey(fileName))//判断是否保存了该文件下载状态的信息
            {
                string path = streamingAssetsPath[fileName].Path + "/" + fileName;

                using (WWW w = new WWW(path))
                {
                    yield return w;

                    while (!w.isDone)
                    {
                        yield return null;
                    }
                    if (!string.IsNullOrEmpty(w.error)) continue;//读取失败则不拷贝，下次再试
                    string destFile = Application.persistentDataPath + "/" + fileName;
                    if (File.Exists(destFile)) File.Delete(destFile);
                    FileStream fs = File.Create(destFile);
                    fs.Write(w.bytes, 0, w.bytes.Length);
                    fs.Close();

                    PlayerPrefs.SetInt(fileName, 1);//保存该文件已经被拷贝到本地的信息
                }
            }
        }
    }

    /// <summary>
    /// Callback that receives the loaded asset; T must be a Unity object so it can also go into
    /// BufferPool.
    /// </summary>
    public delegate void DealWithAssetBundle<T>(T t) where T : UnityEngine.Object;//处理AB包加载的委托

    /// <summary>
    /// 这里主要是处理new一个类型会产生引用，减少资源消耗，所以这里直接初始化成null
    /// 
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="assetBundleName"></param>
    /// <param name="resourceFullName"></param>
    /// <param name="del"></param>
    /// <returns></returns>
    public IEnumerator GetObj<T>(string assetBundleName, string resourceFullName, DealWithAssetBundle<T> del) where T : UnityEngine.Object
    {
        string path = string.Empty;
        T resObj = null;
        //内网开发环境
        if (native && !AnalogMobileEnvironment)
        {
            // Resources.Load takes a path relative to a Resources folder, and del runs even when
            // it returns null.
            resObj = Resources.Load<T>(resourceFullName);
            del(resObj);
        }
        else if (!string.IsNullOrEmpty(resourceFullName))
        {
            string[] temp = resourceFullName.Split('/');
            // Only the last path segment is the asset name and cache key, e.g. "Prefabs/MyPrefabs"
            // becomes "MyPrefabs".
            resourceFullName = temp[temp.Length - 1];
            // The null check matters because BufferPool.RemoveGameObj and UnLoad keep the key but
            // set its value to null; such an entry is loaded from the bundle again.
            if (BufferPool.ContainsKey(resourceFullName) && BufferPool.GetGameObj(resourceFullName) != null)//缓存中有，则从缓存池中取出
            {
                resObj = BufferPool.GetGameObjByType<T>(resourceFullName);
                del(resObj);
            }
            else
            {
                // The indexer throws KeyNotFoundException for any name other than the two
                // registered bundles.
                path = assetBundlePath[assetBundleName].Path + "/" + assetBundleName;//拼接要加载的文件路径
                if (!string.IsNullOrEmpty(path))
                {
                    if (File.Exists(path.Replace("file://", string.Empty)))//用于非第一次加载AB包文件进入游戏
                    {
                        using (WWW w = new WWW(path))
                        {

                            while (!w.isDone)
                            {
                                yield return null;
                            }
                            // On an error or an empty result del is never called, so callers must
                            // not wait on it.
                            if (w.error == null && w.size != 0)
                            {
                                AssetBundle assetBundle = w.assetBundle;

                                resObj = assetBundle.LoadAsset<T>(resourceFullName);
                                //缓存
                                BufferPool.AddGameObj(resObj);

                                // Unload(false) frees the bundle but keeps assets already loaded
                                // from it, so resObj stays usable and the next call can open the
                                // bundle again.
                                assetBundle.Unload(false);

                                del(resObj);
                            };

                        }
                    }
                    else//用于第一次加载AB包文件进入游戏
                    {
                        path = streamingAssetsPath[assetBundleName].Path + "/" + assetBundleName;
                        using (WWW w = new WWW(path))
                        {
                            while (!w.isDone)
                            {
                                yield return null;
                            }
                            print(w.error);
                            print(w.assetBundle);
                            print(w.size);
                            if (w.error == null && w.size != 0)
                            {
                                AssetBundle assetBundle = w.assetBundle;

                                resObj = assetBundle.LoadAsset<T>(resourceFullName);
                                //缓存
                                BufferPool.AddGameObj(resObj);

                                assetBundle.Unload(false);

                                del(resObj);
                            };

                        }
                    }
                }
            }
        }

        // Reached in every branch, including an empty resourceFullName, where nothing is loaded
        // and del is not called.
        yield return null;
    }
}
