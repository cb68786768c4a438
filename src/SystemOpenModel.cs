/*
 * Loads the SystemOpenCfg rows from Configs/SystemOpen/SystemOpen.
 */
using UnityEngine;
using GameCore;

public class SystemOpenModel : GameModel<SystemOpenModel>
{
    protected override void LoadAllConfig()
    {
        LoadConfig<SystemOpenCfg>("Configs/SystemOpen/SystemOpen");
    }
}
