/*
 * Logs a start, end or progress message naming the serialized clip to the Unity console; the
 * progress message always reports the constant below rather than reading any animator state.
 */
using UnityEngine;

namespace CybeVan.AnimCallbacks.Examples
{
	public class AnimatorRemoveCallbackExample : MonoBehaviour
	{
		/// <summary>
		/// Seconds value printed by HandleClipProgressed; it is fixed and not measured from the
		/// animator.
		/// </summary>
		private const float ExampleTimelinePosition = 0.5f;

		[SerializeField]
		private Animator animator;

		[SerializeField]
		private int layerIndex;

		[SerializeField]
		private string clipName;

		private void HandleClipStarted()
		{
			Debug.LogFormat("Clip \"{0}\": started", this.clipName);
		}

		private void HandleClipEnded()
		{
			Debug.LogFormat("Clip \"{0}\": ended", this.clipName);
		}

		private void HandleClipProgressed()
		{
			Debug.LogFormat(
				"Clip \"{0}\": at {1} seconds after start",
				this.clipName,
				AnimatorRemoveCallbackExample.ExampleTimelinePosition
			);
		}
	}
}
