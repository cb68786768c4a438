/*
 * Keeps deactivated GameObjects for reuse in a static dictionary of lists, keyed by name.
 * ReturnStorage files an object under its current name and parks it disabled at the origin. Get
 * builds the name that Instantiate would give a clone of the requested prefab, takes the oldest
 * stored object under that key, and otherwise instantiates a new one. WaitToReturn runs a
 * coroutine on this component that returns an object after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : SingletonMono<ObjectPool>
{
    public Object ReturnStorage(GameObject go)
    {
        Debug.Log("ReturnStorage:"+go.gameObject.name);
        // The key is the object's name at the time of return, so an object renamed after creation
        // is filed where Get will not look for it.
        string name = go.gameObject.name;
        if (pool.ContainsKey(name))
        {
            pool[name].Add(go);
        }
        else
        {
            pool[name] = new ArrayList() { go };
        }

        go.transform.position = Vector3.zero;
        go.transform.rotation = Quaternion.identity;
        go.SetActive(false);
        return go;
    }
    public Object Get(Vector3 position, Quaternion quaternion,GameObject prefab=null,string prefabName = null,string prefabPath = null)
    {
        string name;
        if (prefab)
        {
            // A prefab named "Bullet" gives the key "Bullet(Clone)", which matches the name
            // Instantiate gives its copies.
            name = prefab.name+"(Clone)";
        }
        else if(prefabName != null)
        {
            name = prefabName + "(Clone)";
        }
        else
        {
            // With neither prefab nor name, the key is the clone name of the prefab at prefabPath
            // (empty without one), and creation falls back to prefabPath.
            name = prefabPath == null ? string.Empty : prefabPath.Substring(prefabPath.LastIndexOf('/') + 1) + "(Clone)";
        }
        // Stays null when nothing is pooled and neither prefab nor prefabPath is supplied.
        Object temp = null;
        // Pooled objects that a scene load has destroyed are dropped.
        while (pool.ContainsKey(name) && pool[name].Count > 0 && pool[name][0] as Object == null)
        {
            pool[name].RemoveAt(0);
        }
        if (pool.ContainsKey(name) && pool[name].Count > 0)
        {
            ArrayList gameobjects = pool[name];
            // Takes from the front of the list, so objects are reused in the order they were
            // returned.
            temp = gameobjects[0] as Object;
            gameobjects.RemoveAt(0);
            (temp as GameObject).transform.position = position;
            (temp as GameObject).transform.rotation = quaternion;
            (temp as GameObject).SetActive(true);
        }
        else
        {
            if (prefab)
            {
                temp = Instantiate(prefab, position, quaternion);
            }
            else if (prefabPath != null)
            {
                temp = Instantiate(Resources.Load(prefabPath), position, quaternion);
            }
        }

        return temp;
    }

    public void WaitToReturn(GameObject go,float waitTime)
    {
        // The coroutine belongs to this component, so destroying it, or deactivating its
        // GameObject, before waitTime has passed stops the return.
        StartCoroutine(ReturnToPool(go, waitTime));
    }

    IEnumerator ReturnToPool(GameObject go, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        ReturnStorage(go);
    }



    /// <summary>
    /// The dictionary is static, so its lists outlive any one ObjectPool and survive scene loads;
    /// keys are never removed, only emptied.
    /// </summary>
    private static Dictionary<string, ArrayList> pool = new Dictionary<string, ArrayList>();

}
