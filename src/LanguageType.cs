/// <summary>
/// Languages of the texts in LanguageCfg.
/// </summary>
public enum LanguageType
{
    Chinese,
    English,
}
