/*
 * Config row for one guide step. It holds the dialogue text, the next-button text, the trigger
 * path, the next step's id and the position strings for the dialogue, button and finger. Key
 * returns the private id.
 */
using GameCore;

public class GuideCfg : AbstractConfig 
{
	public string dialogue;
	public string nextBtnText;
    public string triggerBtnPath;
	public string nextId;
	public string nextBtnPosition;
	public string dialoguePosition;
	public string fingerPosition;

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
