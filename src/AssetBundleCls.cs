using UnityEngine; 


/// <summary>
/// Folder of one bundle, and whether it holds an assembly (read as TextAsset) instead of assets.
/// </summary>
public class AssetBundleCls
{
    /// <summary>
    /// 文件路径
    /// </summary>
    public string Path { get; set; }

    /// <summary>
    /// 是否为Dll文件
    /// </summary>
    public bool IsDll { get; set; }
}
