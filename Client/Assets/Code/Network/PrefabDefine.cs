using MeltaLinServer.GameLogic.Settings;

namespace Assets.Code.Network
{
    /// <summary>
    /// The prefab an exported map item stands for, by its network prefab id.
    /// </summary>
    public enum PrefabDefine : uint
    {
        Fan = GameObjectType.ItemFanController,
        Bounce = GameObjectType.ItemBounceController,
        TransPort = GameObjectType.ItemTransPortController,
        Obstacle1 = GameObjectType.ThrowingObstacleController1,
        Obstacle2 = GameObjectType.ThrowingObstacleController2,
    }
}
