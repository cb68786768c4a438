/*
 * Shared model whose only state is the stage number the AR scene loads. It loads no config and
 * registers no protocol handlers.
 */
using GameCore;

public class AREarthModel : GameModel<AREarthModel>
{
    private static Debuger logger = DebugerHelper.GetLogger("AREarthModel");
    private static TextFile textFile = TextHelper.Instance.GetTextFile(EDynamicTextID.Sys);

    //当前要加载的模型阶段
    public int currentState;

    protected override void LoadAllConfig()
    {
    }

    protected override void RegisterProtoHandler()
    {
    }
}
