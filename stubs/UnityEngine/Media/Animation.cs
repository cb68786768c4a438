// Stands in for Unity's animation types: an Animator loops its controller's first clip and sends the clip events as messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public string functionName = "";
        public float time;
    }

    public sealed class AnimationClip : Object
    {
        readonly List<AnimationEvent> list = new List<AnimationEvent>();

        internal AnimationClip(string name, float length) { this.name = name; this.length = length; }

        public float length { get; }

        /// <summary>
        /// A copy of the clip's events, in time order.
        /// </summary>
        public AnimationEvent[] events => list.ToArray();

        public void AddEvent(AnimationEvent evt)
        {
            int i = list.FindLastIndex(e => e.time <= evt.time) + 1;
            list.Insert(i, evt);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        internal RuntimeAnimatorController(string name, AnimationClip[] clips) { this.name = name; animationClips = clips; }

        public AnimationClip[] animationClips { get; }
    }

    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip) { this.clip = clip; }

        public AnimationClip clip { get; }
    }

    /// <summary>
    /// Loops its controller's first clip in game time; each event whose time is passed sends its functionName to the object.
    /// </summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        float played;

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) =>
            Clip == null ? new AnimatorClipInfo[0] : new[] { new AnimatorClipInfo(Clip) };

        AnimationClip Clip => runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0 ? runtimeAnimatorController.animationClips[0] : null;

        void Update()
        {
            var clip = Clip;
            if (clip == null) return;
            float from = played, to = played += Time.deltaTime;
            var passed = new List<(double at, double loop, AnimationEvent e)>();
            foreach (var e in clip.events)
            {
                if (clip.length <= 0) { passed.Add((0, 0, e)); continue; }
                // Each loop k passes the event at k * length + time; at equal times the earlier loop goes first.
                for (double k = Math.Max(0, Math.Ceiling((from - e.time) / clip.length)); k * clip.length + e.time < to; k++)
                    passed.Add((k * clip.length + e.time, k, e));
            }
            foreach (var p in passed.OrderBy(p => p.at).ThenBy(p => p.loop)) gameObject.SendMessage(p.e.functionName);
        }
    }

    /// <summary>
    /// The legacy animation component and its state (declared by MainUISceneMgr, never played).
    /// </summary>
    public sealed class Animation : Behaviour { }

    public sealed class AnimationState { }

    public static partial class StandIn
    {
        /// <summary>
        /// An animation clip of the given length (Unity makes them in the editor).
        /// </summary>
        public static AnimationClip Clip(string name, float length) => new AnimationClip(name, length);

        /// <summary>
        /// An animator controller holding these clips, the first one playing.
        /// </summary>
        public static RuntimeAnimatorController AnimatorController(string name, params AnimationClip[] clips) => new RuntimeAnimatorController(name, clips);
    }
}
