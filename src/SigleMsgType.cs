/// <summary>
/// The single value that HttpsController.SigleSend posts.
/// </summary>
public enum SigleMsgType
{
    SigleLevel,
    SigleExp,
    SigleGold,
    SigleMorale,
    SigleHP,
    SigleHunger,
    SigleSprite,
    SigleFace,
    SiglePowerBall,
    SiglePowerBottle,
    SiglePowerCryStal,
    SiglePowerStone,
    SiglePowerMedic,
    SiglePowerSong,
    SiglePowerAlbum,
    SiglePowerBun,
    SiglePowerFlower,
}
