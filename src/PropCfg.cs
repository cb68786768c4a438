/*
 * Holds one prop config row: a name, text ids for the name and description, and English and
 * Chinese image paths. The row is keyed by its private propId as a string.
 */
using GameCore;
using System.Collections.Generic;

/// <summary>
/// 道具配置
/// </summary>
public class PropCfg : AbstractConfig
{
    public string tempPropName;
    /// <summary>
    /// 英文的图片路径
    /// </summary>
    public string propPathEN;
    /// <summary>
    /// 中文的图片路径
    /// </summary>
    public string propPathCN;
    public int propDes;
    public int propName;
    private int propId;
    private List<int> propList = new List<int>();
    public override void OnComplete()
    {
        base.OnComplete();
    }
    public override string Key
    {
        get
        {
            return propId.ToString();
        }
    }
}
