/*
 * Checks the game's pooling types. ObjectFactory and Pool hand out plain objects last in, first
 * out. ObjectPool and ObjCache recycle GameObjects, and BufferPool keeps objects by name.
 * ObjectPool keys returned objects by name and hands out the oldest first, while ObjCache keeps
 * its objects under a root GameObject. Unity destroys objects at the end of a frame, so
 * Host.Frames(1) separates a destroy from its == null check.
 */
using GameCore;
using UnityEngine;
using Xunit;

/// <summary>
/// Pool / ObjectFactory, ObjectPool, ObjCache, BufferPool and ResType.
/// </summary>
public class PoolTests
{
    public class Item
    {
        /// <summary>
        /// Counts every Item ever made; Id takes the count after the increment, so the first Item
        /// gets 1.
        /// </summary>
        public static int made;
        public readonly int Id = ++made;
    }

    [Fact]
    public void ObjectFactoryPopsTheLastCreatedAndGivesBackWhatWasRetrieved()
    {
        Item first = ObjectFactory<Item>.NewInstance();
        // The first NewInstance fills the factory with 50 Items and returns the last one made.
        // This holds only if no Item was made earlier in the run, because made is never reset.
        Assert.Equal((50, 50), (Item.made, first.Id));
        // The next call pops the Item made before it, 49.
        Assert.Equal(49, ObjectFactory<Item>.NewInstance().Id);
        ObjectFactory<Item>.Retrieve(first);
        Assert.Same(first, ObjectFactory<Item>.NewInstance());
        // After the pool grows, pushed objects still come back last in, first out.
        Pool<Item> pool = Pool<Item>.AllocatePool(2);
        pool.Pop();
        pool.Pop();
        // Two pops empty the pool of 2, and the third must still return, growing the pool.
        pool.Pop();
        Item a = new Item(), b = new Item();
        pool.Push(a);
        pool.Push(b);
        Assert.Same(b, pool.Pop());
        Assert.Same(a, pool.Pop());
    }

    [Fact]
    public void ObjectPoolKeysReturnedObjectsByTheirCloneName()
    {
        Host.Fresh();
        GameObject prefab = Resources.Load<GameObject>("UI/Common/Mask");
        var at = new Vector3(1, 2, 3);
        var go = (GameObject)ObjectPool.Instance.Get(at, Quaternion.identity, prefab);
        Assert.Equal(("Mask(Clone)", at), (go.name, go.transform.position));
        ObjectPool.Instance.ReturnStorage(go);
        // Returning deactivates the object and moves it to the origin.
        Assert.Equal((false, Vector3.zero), (go.activeSelf, go.transform.position));
        Assert.Same(go, ObjectPool.Instance.Get(at, Quaternion.identity, prefabName: "Mask"));
        Assert.Equal((true, at), (go.activeSelf, go.transform.position));
        // With the pool for that name empty, a name alone gives null rather than a new object.
        Assert.Null(ObjectPool.Instance.Get(at, Quaternion.identity, prefabName: "Mask"));
        ObjectPool.Instance.ReturnStorage(go);
        // A path alone keys by the clone name of the prefab there.
        Assert.Same(go, ObjectPool.Instance.Get(at, Quaternion.identity, prefabPath: "UI/Common/Mask"));
        var byPath = (GameObject)ObjectPool.Instance.Get(at, Quaternion.identity, prefabPath: "UI/Common/Mask");
        // Given a path, an empty pool loads the prefab there and makes a new object.
        Assert.NotSame(go, byPath);
        ObjectPool.Instance.ReturnStorage(go);
        ObjectPool.Instance.WaitToReturn(byPath, 2);
        Host.Run(1.5f);
        // WaitToReturn waits 2 s: at 1.5 s the object is still out, and by 2.5 s it has been
        // returned.
        Assert.True(byPath.activeSelf);
        Host.Run(1);
        Assert.False(byPath.activeSelf);
        // The oldest returned comes first; a renamed one is stranded under its new name.
        Assert.Same(go, ObjectPool.Instance.Get(at, Quaternion.identity, prefab));
        go.name = "Other";
        ObjectPool.Instance.ReturnStorage(go);
        // go was returned before byPath and so came out first; under its new name it is no longer
        // found, so after byPath a fresh clone is made.
        Assert.Same(byPath, ObjectPool.Instance.Get(at, Quaternion.identity, prefab));
        Assert.NotSame(go, ObjectPool.Instance.Get(at, Quaternion.identity, prefab));

        // Objects pooled before a scene load are gone after it: Get makes a new one.
        ObjectPool.Instance.ReturnStorage(byPath);
        StandIn.RegisterScene("Next", () => { });
        Host.Start("Next");
        var made = (GameObject)ObjectPool.Instance.Get(at, Quaternion.identity, prefab);
        Assert.True(made != null && made.activeSelf);
    }

    [Fact]
    public void ObjCacheHandsOutCachedObjectsAndAudio()
    {
        Host.Fresh();
        ResType res = ResType.Init("UI/Common/Mask", "GameObject", 2);
        var cache = new ObjCache(res.Path, res.CacheCount, res.Type);
        GameObject a = cache.GetObj();
        Transform root = a.transform.parent;
        // After one GetObj the root, named after the clone, holds two children, and a is the
        // second of them.
        Assert.Equal(("Mask(Clone)", 2, true), (root.name, root.childCount, a.activeSelf));
        Assert.Same(root.GetChild(1).gameObject, a);
        cache.GetObj();
        cache.GetObj();
        // The third GetObj goes beyond the two kept objects and adds a third child.
        Assert.Equal(3, root.childCount);
        cache.RecycleObj(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, cache.GetObj());

        var audio = new ObjCache("Musics/pop", 1, "Audio");
        GameObject sound = audio.GetObj("Audio"), more = audio.GetObj("Audio");
        // Audio objects sit under a root named Musics/EffectAudio, each with its own AudioSource
        // clip.
        Assert.Equal("Musics/EffectAudio", sound.transform.parent.name);
        Assert.Equal(("pop(Clone)", "pop(Clone)"), (sound.GetComponent<AudioSource>().clip.name, more.GetComponent<AudioSource>().clip.name));
        Assert.NotSame(sound, more);
        audio.RecycleObj(sound);
        ObjCache.ClearAllCache();
        Host.Frames(1);
        // ClearAllCache destroys what was recycled into the cache but not the object still handed
        // out.
        Assert.True(sound == null && more != null);

        // A scene load destroys the roots and what they keep: GetObj makes new ones in the scene.
        var masks = new ObjCache("UI/Common/Mask", 1);
        var pops = new ObjCache("Musics/pop", 1, "Audio");
        StandIn.RegisterScene("Next", () => { });
        Host.Start("Next");
        // Both caches were made before the load; after it, GetObj gives objects that
        // GameObject.Find reaches in the new scene.
        Assert.Same(masks.GetObj(), GameObject.Find("Mask(Clone)"));
        Assert.Equal("pop(Clone)", pops.GetObj("Audio").GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void BufferPoolKeepsObjectsByNameUntilUnloaded()
    {
        Host.Fresh();
        var kept = new GameObject("BufferKept");
        BufferPool.AddGameObj(kept);
        Assert.Same(kept, BufferPool.GetGameObjByType<GameObject>("BufferKept"));
        // Lookup matches the stored object's type, and the stored GameObject is not a Transform.
        Assert.Null(BufferPool.GetGameObjByType<Transform>("BufferKept"));
        BufferPool.RemoveGameObj(kept);
        Assert.True(BufferPool.ContainsKey("BufferKept"));
        // Removing keeps the key but drops the object.
        Assert.Null(BufferPool.GetGameObj("BufferKept"));
        BufferPool.AddGameObj(kept);
        BufferPool.UnLoad();
        Host.Frames(1);
        // UnLoad destroys what it kept, and Unity's == null is true once an object is destroyed.
        Assert.True(kept == null);
    }
}
