/*
 * Holds one language config row with Chinese and English talk text and audio paths. It is keyed by
 * its private talkId as a string.
 */
using GameCore;

/// <summary>
/// 语言配置
/// </summary>
public class LanguageCfg : AbstractConfig
{
    public string ChinesePath;
    public string talkDesEnglish;
    public string talkDesChinese;
    public string EnglishPath;
    private int talkId;
    public override void OnComplete()
    {
        base.OnComplete();
    }
    public override string Key
    {
        get
        {
            return talkId.ToString();
        }
    }
}
