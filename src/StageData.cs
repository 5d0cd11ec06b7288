/*
 * Plain records for a stage's lock, medal and clear results, and for a trophy item number with its
 * count.
 */
using System;

public class StageData
{
    public int area = 1;
    public int stage;
    public bool stageLock;
    public bool memento;
    public int medal;
    public int clearPoint;
    public String clearTime;
    public int clearCount;

    /// <summary>
    /// New stages start locked with no medal, points, clears or clear time; area keeps its default
    /// of 1 and stage stays 0.
    /// </summary>
    public StageData()
    {
        stageLock = true;
        memento = false;
        medal = 0;
        clearPoint = 0;
        clearTime = String.Empty;
        clearCount = 0;
    }

    public StageData(int area, int stage)
    {
        this.area = area;
        this.stage = stage;
        stageLock = true;
        memento = false;
        medal = 0;
        clearPoint = 0;
        clearTime = String.Empty;
        clearCount = 0;
    }
}

public class TrophyTakeItem
{
    public int itemNum;
    public int itemCount;

    public TrophyTakeItem()
    {
    }
}
