//缓存对象

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools inactive GameObjects for one resource path under a root object. "GameObject" and "Score"
/// types preload prefab instances; any other type preloads audio players built from the
/// "Musics/EffectAudio" prefab with the path's clip assigned. GetObj hands out the last unused item
/// or loads a fresh one, RecycleObj deactivates and returns it, and each cache registers itself in
/// a static list so ClearAllCache can destroy all pooled items at once.
/// </summary>
public class ObjCache
{
    private List<GameObject> mUnused;//存储未使用的对象

    private GameObject ScoreRoot;
    private static List<ObjCache> AllCache = new List<ObjCache>();

    private static GameCore.Debuger logger = GameCore.DebugerHelper.GetLogger("ObjCache");
    private string path;

    public ObjCache(string path, int cacheCount = 0, string type = "GameObject")
    {
        this.path = path;
        mUnused = new List<GameObject>();
        if (type == "GameObject" || type == "Score")
        {
            // A count of 0 becomes 1 here so the root can be named after the first instance; the
            // audio branch keeps 0 and preloads nothing.
            if (cacheCount == 0)
            {
                cacheCount++;
            }
            for (int i = 0; i < cacheCount; i++)
            {
                GameObject go = GameCore.ResHelper.LoadPrefab(path, true, true);
                if (ScoreRoot == null)
                {
                    ScoreRoot = new GameObject(go.name);
                }
                go.transform.parent = ScoreRoot.transform;
                go.SetActive(false);
                mUnused.Add(go);
            }
        }
        else
        {
            // Each audio cache creates its own root with this fixed name.
            ScoreRoot = new GameObject("Musics/EffectAudio");

            for (int i = 0; i < cacheCount; i++)
            {
                GameObject go = GameCore.ResHelper.LoadPrefab("Musics/EffectAudio", true, true);

                AudioClip clip = GameCore.ResHelper.LoadPrefab<AudioClip>(path, true, true);
                go.GetComponent<AudioSource>().clip = clip;

                go.transform.parent = ScoreRoot.transform;
                go.SetActive(false);
                mUnused.Add(go);
            }
        }
        AllCache.Add(this);
    }

    public GameObject GetObj(string type = "GameObject")
    {
        GameObject t;
        // An empty pool loads a new object; the type argument decides how, and any value other
        // than "GameObject" builds an audio player.
        if (mUnused.Count > 0)
        {
            t = mUnused[mUnused.Count - 1];
            mUnused.Remove(t);
            if (t == null)
            {
                // Destroyed with its scene: the next unused one, or a new one of this type.
                return GetObj(type);
            }
            else
            {
                t.SetActive(true);
            }
        }
        else if (type == "GameObject")
        {
            t = GameCore.ResHelper.LoadPrefab(path, true, true);
        }
        else
        {
            t = GameCore.ResHelper.LoadPrefab("Musics/EffectAudio", true, true);
            AudioClip clip = GameCore.ResHelper.LoadPrefab<AudioClip>(path, true, true);
            t.GetComponent<AudioSource>().clip = clip;
        }
        // A scene change may have destroyed the root, as RecycleObj allows for.
        if (ScoreRoot != null)
        {
            t.transform.parent = ScoreRoot.transform;
        }
        return t;
    }

    public void RecycleObj(GameObject obj)
    {
        // A destroyed object or a destroyed root leaves nowhere to pool it, so it is destroyed
        // instead.
        if (obj == null || ScoreRoot == null)
        {
            GameObject.Destroy(obj);
            return;
        }
        mUnused.Add(obj);
        obj.transform.parent = ScoreRoot.transform;
        obj.SetActive(false);
    }

    private void ClearList()
    {
        // Works on a copy so the pool is already empty while its objects are destroyed.
        List<GameObject> AllObj = new List<GameObject>(mUnused);
        mUnused.Clear();

        for (int i = 0; i < AllObj.Count; i++)
        {
            GameObject.Destroy(AllObj[i]);
        }
    }

    /// <summary>
    /// 清空所有缓存(回收)
    /// </summary>
    public static void ClearAllCache()
    {
        foreach (ObjCache objcache in AllCache)
        {
            objcache.ClearList();
        }
        // Emptied afterwards, so a second call finds nothing; each cache object stays usable and
        // refills through RecycleObj.
        AllCache.Clear();
    }
}
