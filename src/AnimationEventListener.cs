using UnityEngine;

/// <summary>
/// Passes the "OnStart" and "OnComplete" animation events on to subscribers, together with the
/// first clip playing on layer 0. That clip may differ from the clip that raised the event.
/// </summary>
public class AnimationEventListener : MonoBehaviour
{
	private Animator		animator;
	
	public delegate	void	ClipDelegate(GameObject go, AnimationClip clip);
	public event	ClipDelegate	onStart;
	public event	ClipDelegate	onComplete;
	
	void Awake ()
	{		
		animator = gameObject.GetComponent<Animator>();
	}
	
	void OnStart ()
	{
		if(onStart != null)	onStart(gameObject, animator.GetCurrentAnimatorClipInfo(0)[0].clip);
	}
	
	void OnComplete ()
	{
		if(onComplete != null) onComplete(gameObject, animator.GetCurrentAnimatorClipInfo(0)[0].clip);
	}
	
	/// <summary>
	/// attach a custom animation event listener
	/// load animation by custom animation name
	/// if no insert animation event - increase each animation event time
	/// </summary>
	/// <param name='gameObject'>
	/// Game object with Animator.
	/// </param>
	/// <param name='clipName'>
	/// custom animation name.
	/// </param>
	public static AnimationEventListener Get (GameObject gameObject,string clipName=null)
	{
		AnimationEventListener listener = gameObject.GetComponent<AnimationEventListener>();
		
		if(listener == null)
		{
			listener = gameObject.AddComponent<AnimationEventListener>();
		}
		
		Animator animator = gameObject.GetComponent<Animator >();
		if(animator!=null)
		{
			AnimationClip clip = null;
			if(clipName!=null)
			{
				foreach(AnimationClip ac in animator.runtimeAnimatorController.animationClips)
				{
					if(ac.name.Equals(clipName))
					{
						clip = ac;
						break;
					}
				}
			}
			
			// With no clipName, or with no clip of that name, the events go onto the controller's
			// first clip.
			if(clip==null)
			{
				clip = animator.runtimeAnimatorController.animationClips[0];
			}
			
			
			// Events are added only to a clip that has none. Repeated Get calls therefore don't
			// stack them, and a clip that already has events gets nothing.
			if(clip != null && clip.events.Length == 0 )
			{
				//Start=========================
				AnimationEvent aeStart = new AnimationEvent();
				aeStart.functionName = "OnStart";
				aeStart.time = 0;
				clip.AddEvent(aeStart);
				//Complete=========================
				AnimationEvent aeComplete= new AnimationEvent ();
				aeComplete.functionName = "OnComplete";
				// Complete fires at the clip's end, e.g. time 1.5 for a 1.5-second clip.
				aeComplete.time = clip.length;
				clip.AddEvent(aeComplete);
			}
		}
		return listener;
	}
}
