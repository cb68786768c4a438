namespace Notifications
{
    /// <summary>
    /// Ids of the UI notifications that the views send and listen to.
    /// </summary>
    public enum EUIEventID
    {
        MainUI_OnBack = 1,
        MainUI_OnARSource,
        MainUI_OnARSourceFlush,
        LevelPrepareUI_Back,
        LevelPrepareUI_Start,
        TipUI_OK,
        AREarthUI_Back,
    }
}
