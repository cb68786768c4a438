/// <summary>
/// AB包的名字
/// </summary>
public static class ABName
{
    /// <summary>
    /// 存储预制体的AB包的名字
    /// </summary>
    public static string Prefabs = "MyPrefabs.assetbundle";
}
