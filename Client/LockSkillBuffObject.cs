/// <summary>
/// Buff that sets the target hero's LockSkillFlag when added and clears it when removed. The caller
/// supplies the type, and the key pairs that type with the source id.
/// </summary>
public sealed class LockSkillBuffObject : BaseBuffObject
{
    public LockSkillBuffObject(float buffLifeTime, float buffValue, HeroObject target, BuffType type, int sourceId, int id)
        : base(buffLifeTime, buffValue, target, sourceId, id)
    {
        BuffType = type;
        BuffKey = new BuffKeyTuple(BuffType, SourceId);
    }

    protected override void OnAddBuff()
    {
        TargetObject.LockSkillFlag = true;
    }

    protected override void OnRemoveBuff()
    {
        TargetObject.LockSkillFlag = false;
    }

    protected override void OnUpdate()
    {
    }
}
