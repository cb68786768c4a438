/*
 * Static speed factors for each map layer, with MoveSpeed picking the factor for a given layer.
 * The values are mutable statics, so a change anywhere applies to every later call.
 */
using UnityEngine;

namespace GameString
{
    public class Speed
    {
        /// <summary>
        /// Not read by MoveSpeed; only the layer factors below are used there.
        /// </summary>
        public static float cameraSpeed = 4f;//目前的游戏里是恒定的

        /// <summary>
        /// 各层马里奥相对摄像机的速度/各层实际移动的速度＝ 马里奥速度/ 角色速度
        /// 情景层里摄像机以角色为参照，游戏进入情景时，角色静止，摄像机先走，界面会亮；
        /// 场景背景会根据摄像机走的路程和速度计算，正向的路程才会亮天空，
        /// </summary>
        public static float roleRunSpeed = 1f;//马里奥相对情景的速度
        public static float backGroundMoveSpeed = 1;
        public static float backGroundMountainMoveSpeed = 0.75f;
        public static float mountainMoveSpeed = 0.5f;
        public static float bambooMoveSpeed = 0.25f;
        public static float roadMoveSpeed = 0;
        /// <summary>
        /// The only negative factor, so the near layer's speed has the opposite sign to the others.
        /// </summary>
        public static float flowerMoveSpeed = -0.5f;

        public static float MoveSpeed(EMapLayer mapType)
        {
            float speed;
            switch (mapType)
            {
                case EMapLayer.MapSky:
                    speed = backGroundMoveSpeed;
                    break;
                case EMapLayer.MapFarView:
                    speed = backGroundMountainMoveSpeed;
                    break;
                case EMapLayer.MapMiddleFarView:
                    speed = mountainMoveSpeed;

                    break;
                case EMapLayer.MapMiddleView:
                    speed = bambooMoveSpeed;
                    break;
                case EMapLayer.MapRoad:
                    speed = roadMoveSpeed;

                    break;
                case EMapLayer.MapNearView:
                    speed = flowerMoveSpeed;

                    break;
                case EMapLayer.MapRole:
                    speed = roleRunSpeed;
                    break;
                // Any layer not listed gets 0, the same as the road layer.
                default:
                    speed = 0;
                    break;
            }
            return speed;
        }
    }
}
