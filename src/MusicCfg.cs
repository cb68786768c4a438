/*
 * Config row holding a path string, keyed by its private id.
 */
using GameCore;

public class MusicCfg : AbstractConfig 
{
	public string path;
	private string id;
    public override string Key
    {
        get
        {
            return id;
        }
    }

    public override void OnComplete()
    {
        base.OnComplete();
    }
}
