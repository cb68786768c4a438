/// <summary>
/// Reward names in the level result message ("stars=3,gold=20,...") and the fields PushData posts.
/// </summary>
public enum EReceiveRewardItem
{
    stars,
    gold,
    mPowerBun,
    mPowerStone,
    mPowerMedic,
    mPlayFlower,
    mPlayAlbum,
    mPowerBall,
    mPlaySong,
    mPowerBottle,
    mPowerCrystal,
    mMorale,
}
