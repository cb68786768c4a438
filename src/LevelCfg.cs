/*
 * Holds one level config row: display paths, text ids, a stamina cost, reward tables, task
 * coordinates, and a dif table that maps each difficulty mode to its cost. The row is keyed by its
 * private taskId as a string. All the collections are created empty at construction.
 */
using GameCore;
using System.Collections.Generic;

/// <summary>
/// 等级配置
/// </summary>
public class LevelCfg : AbstractConfig
{
    public string tempPassTarget;
    public string peoplePath;
    public string imageIconGkNo;
    public int successDes;
    public string imageIconGkNormal;
    public string bgNow;
    public int phy;
    public string bgNowRenwu;
    public int titleDes;
    public string tempAnnotation;
    public Dictionary<string, int> moreReward = new Dictionary<string, int>();
    public Dictionary<string, int> reward = new Dictionary<string, int>();
    public List<int> taskCoor = new List<int>();
    /// <summary>
    /// 难度模式对应的心能消耗数值：key为难度模式，value为对应的心能消耗
    /// </summary>
    public Dictionary<string, int> dif = new Dictionary<string, int>();
    private int taskId;
    /// <summary>
    /// 名称(添加了部分副本名称说明文字)
    /// </summary>
    public int taskName;
    /// <summary>
    /// 通关经验翻倍的概率
    /// </summary>
    public int morePro;
    /// <summary>
    /// 背景图对应的页面
    /// </summary>
    public string bg_handi;
    public override void OnComplete()
    {
        base.OnComplete();
    }
    public override string Key
    {
        get
        {
            return taskId.ToString();
        }
    }
}
