/*
 * Keeps an ordered list of IBehaviour objects in a lazily made singleton and passes Update and
 * FixedUpdate to each one in list order. Registering calls Start and removing calls OnDestory,
 * while pausing and continuing only take an object out of the list and put it back.
 */
using System.Collections.Generic;

namespace GameCore
{
    public class BehaviourHelper
    {
        static Debuger logger = DebugerHelper.GetLogger("BehaviourManage");

        static BehaviourHelper instance = null;

        List<IBehaviour> behaviours = new List<IBehaviour>();

        public BehaviourHelper()
        {

        }

        public static BehaviourHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BehaviourHelper();
                }
          
                return instance;
            }
        }

        public void Init()
        {
            RegisterBehaviour(ResCacheManager.Instance);
            RegisterBehaviour(TimeHelper.Instance);
        }

        public void RegisterBehaviour(IBehaviour behaviour)
        {
            // Start runs at once, before the object joins the list. Registering the same object
            // twice calls Start twice and updates it twice per pass.
            behaviour.Start();
            behaviours.Add(behaviour);
        }

        public void RemoveBehaviour(IBehaviour behaviour)
        {
            behaviour.OnDestory();
            behaviours.Remove(behaviour);
        }

        public void Update()
        {
            // The ToArray copy lets behaviours register or remove others during Update. One
            // removed mid-pass still gets this pass's call.
            foreach (IBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.Update();
            }
        }

        public void FixedUpdate()
        {
            foreach (IBehaviour behaviour in behaviours.ToArray())
            {
                behaviour.FixedUpdate();
            }
        }

        public void PauseBehaviour(IBehaviour behaviour)
        {
            behaviours.Remove(behaviour);
        }


        public void ContinueBehaviour(IBehaviour behaviour)
        {
            // This appends at the end, so a resumed behaviour moves after the others. Calling it
            // without a pause adds a duplicate.
            behaviours.Add(behaviour);
        }
    }
}
