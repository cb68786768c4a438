// Stands in for Unity's UI package part UnityEngine.Events: UnityAction and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// Runtime listeners, called in the order added. As in Unity, Instantiate does not copy them:
    /// a clone starts with no runtime listeners of its own.
    /// </summary>
    [Serializable]
    public class UnityEvent
    {
        [NonSerialized]
        private List<UnityAction> m_Calls;

        public void AddListener(UnityAction call)
        {
            (m_Calls ??= new List<UnityAction>()).Add(call);
        }

        /// <summary>
        /// A listener added during the call waits for the next Invoke.
        /// </summary>
        public void Invoke()
        {
            if (m_Calls == null)
            {
                return;
            }
            foreach (UnityAction call in m_Calls.ToArray())
            {
                call();
            }
        }
    }
}
