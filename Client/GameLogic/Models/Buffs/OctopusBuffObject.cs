/*
 * Buff that turns the target hero's octopus effect on when added and off when removed, passing its
 * lifetime to UpdateOctopus and logging it both times.
 */
namespace GameLogic.Models.Buffs
{
    public class OctopusBuffObject : BaseBuffObject
    {
        public OctopusBuffObject(int sourceId, float buffLifeTime, float buffValue, HeroObject target, int id)
            : base(buffLifeTime, buffValue, target, sourceId, id)
        {
            BuffType = BuffType.OptocusBuff;
            // The key combines type and SourceId, so octopus buffs from different sources get
            // distinct keys.
            BuffKey = new BuffKeyTuple(BuffType, SourceId);
        }

        protected override void OnAddBuff()
        {
            Logger.Log("Add octopus t:" + BuffLifeTime);
            TargetObject.UpdateOctopus(true, BuffLifeTime);
        }

        protected override void OnRemoveBuff()
        {
            Logger.Log("Remove octopus t:" + BuffLifeTime);
            TargetObject.UpdateOctopus(false, BuffLifeTime);
        }
    }
}
