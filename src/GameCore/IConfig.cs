namespace GameCore
{
    /// <summary>
    /// A config entry: GameModel.LoadConfig calls OnComplete on each and keys the table by Key.
    /// </summary>
    public interface IConfig
    {
        string Key { get; }

        void OnComplete();
    }

    /// <summary>
    /// Filter of getAllConfig: true keeps the entry.
    /// </summary>
    public delegate bool ConfigFilterDelegate(IConfig config);
}
