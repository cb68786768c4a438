/// <summary>
/// What a TipUIView tells, which also decides what its OK does.
/// </summary>
public enum EShowTipType
{
    Default,
    NetWortExceptional,
    TokenExceptional,
    MoraleNotEnough,
}
