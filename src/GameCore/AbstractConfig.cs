/*
 * Abstract IConfig base: subclasses supply Key, and OnComplete is an overridable no-op hook.
 */
namespace GameCore
{
    public abstract class AbstractConfig:IConfig
    {
        public abstract string Key
        {
             get;
        }

        protected AbstractConfig()
        {

        }

        public virtual void OnComplete()
        {

        }

    }

}
