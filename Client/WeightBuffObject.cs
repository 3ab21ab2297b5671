/*
 * Registers a weight modifier on a hero by storing its value under this buff's key on add and
 * deleting it on remove, recalculating weight after each change.
 */
using GameLogic.Models.Buffs;

public class WeightBuffObject : BaseBuffObject
{
    /// <summary>
    /// The id is passed as both source id and id, so the key below pairs the weight type with this
    /// id.
    /// </summary>
    public WeightBuffObject(float buffLifeTime, float buffValue, HeroObject target, int id = 0)
        : base(buffLifeTime, buffValue, target, id, id)
    {
        BuffType = BuffType.WeightBuff;
        BuffKey = new BuffKeyTuple(BuffType, SourceId);
    }


    protected override void OnAddBuff()
    {
        TargetObject.WeightBuffList.Add(BuffKey, (float)BuffValue);
        TargetObject.UpdateWeight();
    }

    protected override void OnRemoveBuff()
    {
        TargetObject.WeightBuffList.Remove(BuffKey);
        TargetObject.UpdateWeight();
    }

    protected override void OnUpdate()
    {
    }
}
