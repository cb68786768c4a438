/*
 * Keeps the current language and turns LanguageCfg rows from MainUIModel into text or audio paths
 * for that language. Each getter looks up the row by id and stores it in languageCfg. It returns
 * the English field for English and the Chinese field for any other language, or null when no row
 * is found. GameApp sets the language at start from the system language.
 */
using UnityEngine;
using GameCore;

/// <summary>
/// 语言助理/语言单例
/// </summary>
public class LanguageHelper : Singleton<LanguageHelper>
{
    /// <summary>
    /// 当前的语言类型
    /// </summary>
    private LanguageType currentLanguageType;
    public LanguageType CurrentLanguageType {
        get { return currentLanguageType; }
        set { currentLanguageType = value; }
    }

    /// <summary>
    /// 最近读取的语言配置
    /// </summary>
    private LanguageCfg languageCfg;

    /// <summary>
    /// 获取语言配置-说明
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetLanguageCfgTalkDes(int id)
    {
        // Because languageCfg is an out argument, every call overwrites it, whether or not a row
        // is found.
        if (GameModel<MainUIModel>.Instance.GetConfig<LanguageCfg>(out languageCfg, id)) {
            switch (currentLanguageType) {
                case LanguageType.Chinese:
                    return languageCfg.talkDesChinese;
                case LanguageType.English:
                    return languageCfg.talkDesEnglish;
                default:
                    return languageCfg.talkDesChinese;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取语言配置-说明
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetLanguageCfgTalkDes(string id)
    {
        // Same lookup as the int overload, but the id is passed to GetConfig as a string.
        if (GameModel<MainUIModel>.Instance.GetConfig<LanguageCfg>(out languageCfg, id)) {
            switch (currentLanguageType) {
                case LanguageType.Chinese:
                    return languageCfg.talkDesChinese;
                case LanguageType.English:
                    return languageCfg.talkDesEnglish;
                default:
                    return languageCfg.talkDesChinese;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取语言配置-音频路径
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public string GetLanguageCfgMusicPath(int id)
    {
        if (GameModel<MainUIModel>.Instance.GetConfig<LanguageCfg>(out languageCfg, id)) {
            switch (currentLanguageType) {
                case LanguageType.Chinese:
                    return languageCfg.ChinesePath;
                case LanguageType.English:
                    return languageCfg.EnglishPath;
                default:
                    // Any language other than English falls back to the Chinese path, as the text
                    // getters do.
                    return languageCfg.ChinesePath;
            }
        }
        return null;
    }
}
