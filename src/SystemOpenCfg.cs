/*
 * Read-only config row keyed by code, which also exposes a name and an integer open condition.
 */
using UnityEngine;
using GameCore;

public class SystemOpenCfg : AbstractConfig
{
    private string code;
    private string name;
    private int openCondition;

    public override string Key
    {
        get { return code; }
    }

    public string Name
    {
        get { return name; }
    }

    public int OpenCondition
    {
        get { return openCondition; }
    }
}
