/*
 * Lazily created singleton that instantiates UI prefabs from Resources and caches them by name.
 * Show reactivates a cached copy, and Find looks objects up in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewbieGuideManager : NewbieGuideSingletion<NewbieGuideManager>
{
    public Transform canvasTra;
    private Dictionary<string, GameObject> nameGoDir = new Dictionary<string, GameObject>();

    public void Clear()
    {
        // Drops the cached references only. Existing objects stay in the scene, and the next Show
        // for a name instantiates a fresh copy.
        nameGoDir.Clear();
    }

    public GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
            return null;

        return found.transform.gameObject;
    }

    public GameObject Show(Transform parent, string name)
    {
        // The parent is used only when a name is first instantiated. A cached object keeps that
        // first parent on later calls.
        if (!nameGoDir.ContainsKey(name))
        {
            GameObject go = GameObject.Instantiate<GameObject>(Resources.Load<GameObject>(name));
            go.transform.SetParent(parent, false);
            go.name = name;
            nameGoDir.Add(name, go);
        }
        else
            nameGoDir[name].SetActive(true);

        return nameGoDir[name];
    }
}
