namespace GameString
{
    /// <summary>
    /// Scrolling layers of the map, from the sky to the role; Speed.MoveSpeed gives each its speed.
    /// </summary>
    public enum EMapLayer
    {
        MapSky,
        MapFarView,
        MapMiddleFarView,
        MapMiddleView,
        MapRoad,
        MapNearView,
        MapRole,
    }
}
