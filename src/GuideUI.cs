/*
 * Serializable pairing of a scene GameObject with a hierarchy path string, listed by MakeGuide.
 */
using UnityEngine;
using System;

[Serializable]
public class GuideUI
{
    public GameObject go;
    public string hierarchyPath;

    public GuideUI(GameObject go, string hierarchyPath)
    {
        this.go = go;
        this.hierarchyPath = hierarchyPath;
    }
}
