/*
 * Shows a fan's level on the client: a sprite picked by level on the base renderer, and a Spine
 * animation whose speed equals the level. The level arrives as one byte in the initial serialized
 * state, or through key-value update messages. In those messages only the fan-level key is handled
 * and other keys are logged. Both paths end in UpdateFanLevel.
 */
using UnityEngine;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using System.IO;
using SpSkeletonAnimation = Spine.Unity.SkeletonAnimation;

public class FanController : LidgrenNetworkBehaviour
{
    public Sprite[] FanLevelSprites;
    public SpriteRenderer FanBaseRender;
    public SpSkeletonAnimation Animation;

	// Use this for initialization
	void Start () {
	
	}

    [Message((int)SyncMessage.EGameMessageUpdateValue, typeof(GameUpdateValueMsg))]
    private void OnUpdateValue(NetMessage message)
    {
        var msg = message.GetMessage<GameUpdateValueMsg>();
        foreach (var kv in msg.KVList)
        {
            var keyType = (MeltaLinServer.GameLogic.Settings.CustomKeyType)kv.Key;
            switch (keyType)
            {
                case MeltaLinServer.GameLogic.Settings.CustomKeyType.KeyFanLevel:
                    UpdateFanLevel(kv.Value);
                    break;
                default:
                    Logger.LogFormat("unhandled key type:{0}", (MeltaLinServer.GameLogic.Settings.CustomKeyType)kv.Key);
                    break;
            }
        }
    }

    void UpdateFanLevel(int level)
    {
        if (FanLevelSprites == null || FanBaseRender == null)
        {
            Logger.LogErrorFormat("fan level sprites or FanBaseRender is null");
            return;
        }
        Logger.LogFormat("fan level changed, new fanlevel={0}", level);
        // A level outside the sprite array keeps the current sprite but still sets the speed.
        // Level 0 gives timeScale 0, which freezes the animation, and level 2 plays it at double
        // speed.
        if (level >= 0 && level < FanLevelSprites.Length)
        {
            FanBaseRender.sprite = FanLevelSprites[level];
        }
        if (Animation != null)
        {
            Animation.timeScale = level;
        }
    }

    protected override uint MyHandlerId()
    {
        return (uint)HandlerId.HandlerItemPhysic;
    }

    public override void OnDeserialize(BinaryReader reader, bool init)
    {
        // One byte limits the initial level to the range 0 to 255.
        var level = reader.ReadByte();
        UpdateFanLevel(level);
    }
}
