/*
 * Places its GameObject among its siblings; SetDepth sets the sibling index of the transform
 * cached in Awake.
 */
using UnityEngine;
using GameCore;

public class UIPanel : MonoBehaviour 
{
    private Transform selfTransform;  

    void Awake()
    {
        selfTransform = transform;
       
    }

    public void SetDepth(int value)
    {
        selfTransform.SetSiblingIndex(value);
    }

	void Start () 
    {
        // Each call overrides the one before it, so the panel ends at index 0, as the first
        // sibling.
        transform.SetSiblingIndex(3);

        transform.SetAsFirstSibling();
        transform.SetAsLastSibling();
        transform.SetSiblingIndex(0);
	}

	// Update is called once per frame
	void Update () {
	}
}
