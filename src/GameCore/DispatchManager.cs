/*
 * Behaviour whose every Update drives DispatcherCenter.GetInstance().Update(); its other hooks
 * stay no-ops.
 */
using GameCore;
using MVC;

namespace GameCore
{
    public class DispatchManager : BaseBehaviour
    {
        public DispatchManager()
        {
        }
      
        public override void Update()
        {
            DispatcherCenter.GetInstance().Update();
        }
    }
}
