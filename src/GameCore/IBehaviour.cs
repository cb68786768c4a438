namespace GameCore
{
    /// <summary>
    /// A service ticked by BehaviourHelper: Start at registration, Update and FixedUpdate each
    /// frame, OnDestory at removal.
    /// </summary>
    public interface IBehaviour
    {
        void Start();

        void Update();

        void FixedUpdate();

        void OnDestory();
    }
}
