/*
 * A serializable player record shared through MainUIModel, holding morale, gold, level progress,
 * the chapter and the stars for each level.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


//玩家装配信息
[Serializable]
public class PlayerInfo
{
    public int mMorale;//士气：消耗题库题目的桥梁
    public int mGold;//黄金
    public int currentLevel;//当前关卡（以前从后台解析，导致前端卡顿，所以换为从本地存储处间接进行解析）
    //章节关卡
    public int hadUnlockLevel;//已解锁的关卡（超过该值则为关闭）
    public int hadOpenLevel;//已开启的关卡（当前关卡）
    public int chapter;//章节
    public int currentChpaterARSourceNum;//当前章节(关卡组别)执行地球AR操作的次数
    
    /// <summary>
    /// One star count per level, indexed by level number minus one.
    /// </summary>
    public List<int> starsNumList = new List<int>();
}
