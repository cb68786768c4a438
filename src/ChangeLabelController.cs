/*
 * Requests the "Prefabs/MyPrefabs" prefab through AssetBundlesManager on start and, when the
 * callback fires, instantiates it under this object, keeping the clone's own scale.
 */
using UnityEngine.UI;
using UnityEngine;

public class ChangeLabelController : MonoBehaviour
{
    void Start()
    {
        this.StartCoroutine(AssetBundlesManager.Instance.GetObj<GameObject>(ABName.Prefabs, "Prefabs/MyPrefabs", AddPerfab));
    }

    void AddPerfab(GameObject btnPrefabs)
    {
        GameObject go = GameObject.Instantiate(btnPrefabs);

        Vector3 temp = go.transform.localScale;

        go.transform.parent = this.transform;

        go.transform.localScale = temp;//因为克隆体缩放复制父级，又因为克隆出来的按钮父级是Canvas，所以一定要重置缩放
    }
}
