/*
 * Groups the tunable movement and collision numbers for a player ball: force and speed cap,
 * damping, radius, collision speed bands with their multipliers, and the boosted, braking, dizzy
 * and hit values. [System.Serializable] lets Unity serialize the fields, so saved data can
 * override these defaults.
 */
using UnityEngine;

namespace MeltaLinServer.GameLogic.Controllers
{
    [System.Serializable]
    public class PlayerConfig
    {
        public float RotationFactor = 10f;                      // 小球转向的力度（效果不明显）
        public float CollideImpulseScale = 50f;

        public float Force = 20f;                               // 移动力
        public float MaxSpeed = 10f;                            // 最大速度

        /// <summary>
        /// These two bounds split collision speeds into low and high bands that pair with the two
        /// multipliers below; the defaults 8 and 30 keep the lower bound under the upper.
        /// </summary>
        public float LowerBoundCollideSpeed = 8f;               // 碰撞低于这个速度时
        public float UpperBoundCollideSpeed = 30f;              // 碰撞大于这个速度时

        public float LowerBoundCollideSpeedMultipler = 1.5f;    // 碰撞低于这个速度时的力度倍数，用以提高低速度时碰撞伤害
        public float UpperBoundCollideSpeedMultipler = 2.5f;    // 碰撞大于这个速度时的力度倍数，用以提高高速度时碰撞伤害

        public float LinearDamping = 0.8f;                      // 线性衰减（匀速运动）
        public float AngularDamping = 4f;                       // 角衰减（旋转）

        public float Radius = 1f;                               // 半径

        public float HeadBumpFactor = 2f;                       // 头碰撞的力量（被撞击时）
        public float BumpFactor = 1f;                           // 碰撞的力量（主动碰撞时）

        public float ControlledSpeed = 4f;                      // 被控制时的速度
        public float FasterVelocity = 30f;                      // 加速后的速度
        public float FasterDamping = 0.2f;                      // 加速后的阻尼
        public float FasterMassFactor = 2f;                     // 加速后的碰撞伤害力量倍数
        /// <summary>
        /// Boosted counterpart of UpperBoundCollideSpeed, doubling its default of 30 to 60.
        /// </summary>
        public float FasterUpperBoundCollideSpeed = 60f;        // 加速后的碰撞伤害力量高低分界线
        public float FasterTime = 0.1f;                         // 加速持续时间

        public float FasterBrakeDamping = 0.2f;                 // 急停时的阻尼
        public float DizzyTime = 0.2f;                          // 晕眩持续时间
        public float FasterLinearDamping = 5f;                  // 加速取消时的线性阻尼
        public float HittedVelocityFactor = 1f;                 // 被撞击时速度的倍数
    }
}
