/*
 * Buff of type DefendOnceBuff that marks the hero's controller as under protection when added and
 * clears the mark when removed. It logs its lifetime both times.
 */
namespace GameLogic.Models.Buffs
{
    public class DefendShieldBuffObject : BaseBuffObject
    {
        private HeroNetController _heroController;

        public DefendShieldBuffObject(int sourceId, float buffLifeTime, float buffValue, HeroNetController controller,
            int id)
            : base(buffLifeTime, buffValue, controller.HeroObject, sourceId, id)
        {
            BuffType = BuffType.DefendOnceBuff;
            BuffKey = new BuffKeyTuple(BuffType, SourceId);
            // The controller is kept because the protection flag lives on it, not on the
            // HeroObject.
            _heroController = controller;
        }

        protected override void OnAddBuff()
        {
            Logger.Log("Add defend shield t:" + BuffLifeTime);

            _heroController.IsUnderProtection = true;
        }

        protected override void OnRemoveBuff()
        {
            Logger.Log("Remove defend shield t:" + BuffLifeTime);
            _heroController.IsUnderProtection = false;
        }
    }
}
