namespace MVC
{
    /// <summary>
    /// Entry of the MVC framework: registers the program's models and views.
    /// </summary>
    public class MVCFacade
    {
        static MVCFacade instance;

        public static MVCFacade Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MVCFacade();
                }
                return instance;
            }
        }

        /// <summary>
        /// Registers the models; their OnRegister loads their configs.
        /// </summary>
        public void InitModule()
        {
            MainUIModel.Instance.OnRegister();
            AREarthModel.Instance.OnRegister();
            SystemOpenModel.Instance.OnRegister();
        }

        public void RegisterView(View view)
        {
            DispatcherCenter.GetInstance().RegisterView(view);
        }
    }
}
