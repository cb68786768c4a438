namespace GameCore
{
    /// <summary>
    /// Kind of a GameView: a screen (UI) or a dialog over it (DIALOG).
    /// </summary>
    public enum ViewType
    {
        UI,
        DIALOG,
    }
}
