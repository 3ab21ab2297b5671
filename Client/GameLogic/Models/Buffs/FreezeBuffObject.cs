/*
 * Buff that shows an ice block on the target hero, passing its lifetime, and sends a "Freeze"
 * sound event at the hero's position when added. Removal hides the block and sends no sound.
 */
using Code.Control;

namespace GameLogic.Models.Buffs
{
    public class FreezeBuffObject : BaseBuffObject
    {
        public FreezeBuffObject(int sourceId, float buffLifeTime, float buffValue, HeroObject target, int id)
            : base(buffLifeTime, buffValue, target, sourceId, id)
        {
            BuffType = BuffType.FreezBuff;
            BuffKey = new BuffKeyTuple(BuffType, SourceId);
        }


        protected override void OnAddBuff()
        {
            Logger.Log("Add freeze buff");
            TargetObject.UpdateIceBlock(true, BuffLifeTime);
            RangeEventController.Instance.SendSoundEvent("Freeze", TargetObject.transform.position);
        }

        protected override void OnRemoveBuff()
        {
            Logger.Log("remove freeze buff");
            TargetObject.UpdateIceBlock(false, BuffLifeTime);
        }
    }
}
