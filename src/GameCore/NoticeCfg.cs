namespace GameCore
{
    /// <summary>
    /// Text files for TextHelper.LoadAllText(path, typeof(NoticeCfg)): each value loads
    /// path/Name/Name, kept under its number for GetTextFile.
    /// </summary>
    public enum NoticeCfg
    {
        Socket = 1,
        Sys = 2,
    }

    /// <summary>
    /// Text file numbers passed straight to TextHelper.GetTextFile.
    /// </summary>
    public static class EDynamicTextID
    {
        public const int Sys = (int)NoticeCfg.Sys;
    }
}
