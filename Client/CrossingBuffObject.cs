/*
 * Buff that sets the target hero's CrossingFlag when added and clears it when removed. The caller
 * supplies its type, and its key pairs that type with the source id.
 */
using GameLogic.Models.Buffs;

public sealed class CrossingBuffObject : BaseBuffObject
{
    public CrossingBuffObject(float buffLifeTime, float buffValue, HeroObject target, BuffType type, int sourceId, int id)
        : base(buffLifeTime, buffValue, target, sourceId, id)
    {
        BuffType = type;
        BuffKey = new BuffKeyTuple(BuffType, SourceId);
    }

    protected override void OnAddBuff()
    {
        TargetObject.CrossingFlag = true;
    }

    protected override void OnRemoveBuff()
    {
        TargetObject.CrossingFlag = false;
    }

    protected override void OnUpdate()
    {
    }
}
