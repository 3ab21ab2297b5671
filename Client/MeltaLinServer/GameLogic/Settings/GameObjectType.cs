/*
 * Groups the uint prefab ids into blocks of a thousand by kind: heroes and rank NPCs at 1 and 2,
 * bomb controllers from 1001, throwing objects from 2001, runes from 3001 and item controllers
 * from 4001.
 */
namespace MeltaLinServer.GameLogic.Settings
{
    /// <summary>
    /// Prefab ids of spawned network objects. LidgrenGameObject.Spawn pools 1001-1006 (bombs),
    /// 2001 (throwing objects) and 3001-3004 (runes, returned by RuneController.SelfDestroy).
    /// </summary>
    public static class GameObjectType
    {
        /// <summary>
        /// Ids 1 and 2 lie outside every pooled block.
        /// </summary>
        public const uint HeroNetController = 1;
        public const uint HeroRankNpc = 2;

        public const uint BombController1 = 1001;
        public const uint BombController2 = 1002;
        public const uint BombController3 = 1003;
        public const uint FireController = 1004;
        public const uint BlackHoleController = 1005;
        public const uint IceController = 1006;

        /// <summary>
        /// Only 2001 is pooled, so 2002 and 2003 are left out.
        /// </summary>
        public const uint ThrowingObjectController = 2001;
        public const uint ThrowingObstacleController1 = 2002;
        public const uint ThrowingObstacleController2 = 2003;

        public const uint RuneEnergyController = 3001;
        public const uint RuneLifeController = 3002;
        public const uint RuneSpeedController = 3003;
        public const uint RuneAttackController = 3004;

        /// <summary>
        /// None of 4001 to 4004 falls in the pooled ranges.
        /// </summary>
        public const uint ItemFanController = 4001;
        public const uint ItemBounceController = 4002;
        public const uint ItemTransPortController = 4003;
        public const uint ItemMissileController = 4004;
    }
}
