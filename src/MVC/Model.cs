namespace MVC
{
    /// <summary>
    /// Base of the models. MVCFacade calls OnRegister when it registers the model.
    /// </summary>
    public abstract class Model
    {
        public virtual void OnRegister()
        {
        }
    }
}
