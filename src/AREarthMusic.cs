using UnityEngine;
using GameCore;

public class AREarthMusic : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// 播放音效
	/// </summary>
    public void PlayARMusic(int id)
    {
        // id is cast straight to EAudioClipID, so it must be a valid clip value.
        SingletonMono<AudioController>.Instance.SoundPlay(EAudioType.Effect, (EAudioClipID)id, 1f);
    }
}
