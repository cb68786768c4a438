namespace GameCore
{
    /// <summary>
    /// Receives the asset that WWWHelper has loaded.
    /// </summary>
    public delegate void AssetLoadHandler<T>(T asset);
}
