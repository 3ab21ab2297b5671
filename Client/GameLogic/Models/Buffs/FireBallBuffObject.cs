/*
 * Buff registered under the OptocusBuff type whose add and remove hooks only write log lines. Its
 * update hook defers to the empty base hook, so it changes no hero state.
 */
namespace GameLogic.Models.Buffs
{
    public class FireBallBuffObject : BaseBuffObject
    {
        public FireBallBuffObject(int sourceId, float buffLifeTime, float buffValue, HeroObject target, int id)
            : base(buffLifeTime, buffValue, target, sourceId, id)
        {
            BuffType = BuffType.OptocusBuff;
            BuffKey = new BuffKeyTuple(BuffType, SourceId);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }

        protected override void OnAddBuff()
        {
            Logger.Log("Add fireball buff");
        }

        protected override void OnRemoveBuff()
        {
            Logger.Log("Remove fireball buff");
        }
    }
}
