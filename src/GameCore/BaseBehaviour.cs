/*
 * Empty IBehaviour base whose Start, Update, FixedUpdate and OnDestory are virtual no-ops, so a
 * subclass overrides only the hooks it needs.
 */
using UnityEngine;

namespace GameCore
{
    public abstract class BaseBehaviour : IBehaviour
    {
        public BaseBehaviour()
        {

        }

        public virtual void Start()
        {
          
        }

        public virtual void Update()
        {
            
        }

        public virtual void FixedUpdate()
        {
            
        }

        public virtual void OnDestory()
        {
            
        }
    }
}
