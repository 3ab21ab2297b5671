/// <summary>
/// Buff that stores its float value in the hero's SpeedBuffList under its type-and-source key, then
/// has the hero recompute speed. Removal deletes that entry and recomputes again.
/// </summary>
public sealed class SpeedBuffObject : BaseBuffObject
{
    public SpeedBuffObject(float buffLifeTime, float buffValue, HeroObject target, BuffType type, int sourceId, int id)
        : base(buffLifeTime, buffValue, target, sourceId, id)
    {
        BuffType = type;
        BuffKey = new BuffKeyTuple(BuffType, SourceId);
    }

    protected override void OnAddBuff()
    {
        TargetObject.SpeedBuffList.Add(BuffKey, (float)BuffValue);
        TargetObject.UpdateSpeed();
    }

    protected override void OnRemoveBuff()
    {
        TargetObject.SpeedBuffList.Remove(BuffKey);
        TargetObject.UpdateSpeed();
    }

    protected override void OnUpdate()
    {
    }
}
