/// <summary>
/// Buff that makes the target hero invisible when added and visible again when removed. The caller
/// picks its type, and its per-frame hook does nothing.
/// </summary>
public sealed class InvisibleBuffObject : BaseBuffObject
{
    public InvisibleBuffObject(float buffLifeTime, float buffValue, HeroObject target, BuffType type, int sourceId, int id)
        : base(buffLifeTime, buffValue, target, sourceId, id)
    {
        BuffType = type;
        BuffKey = new BuffKeyTuple(BuffType, SourceId);
    }

    protected override void OnAddBuff()
    {
        TargetObject.Invisible = true;
    }

    protected override void OnRemoveBuff()
    {
        TargetObject.Invisible = false;
    }

    protected override void OnUpdate()
    {
    }
}
