using System.Collections.Generic;
using GameCore;

/// <summary>
/// Lookups across the config tables of MainUIModel.
/// </summary>
public class ConfigHelper : Singleton<ConfigHelper>
{
    /// <summary>
    /// Sprite name of the reward's first prop (a PropCfg id) in the current language; count gets
    /// its amount. Null with count 0 for an empty reward, null for an unknown prop.
    /// </summary>
    public string GetPropImagePath(out int count, Dictionary<string, int> reward)
    {
        count = 0;
        foreach (KeyValuePair<string, int> item in reward)
        {
            count = item.Value;
            PropCfg propCfg;
            if (!GameModel<MainUIModel>.Instance.GetConfig(out propCfg, item.Key))
            {
                return null;
            }
            return Singleton<LanguageHelper>.Instance.CurrentLanguageType == LanguageType.English ? propCfg.propPathEN : propCfg.propPathCN;
        }
        return null;
    }
}
