using System;
using Stateless;

namespace ProjectHuoGuoHero.Code.States
{
    /// <summary>
    /// Wraps a Stateless machine over ThrowingObjectState, like HeroStateMachine does for heroes.
    /// The server's status changes feed it: Catch (HAND) goes through OnCatchState to OnHandState,
    /// Throw (AIR) and Drop (DROPPING, EATEN) leave the hand into OnAirState, Land (LAND) ends in
    /// OnLandState, and Reset returns to UnknownState before the synced status is replayed.
    /// </summary>
    public class ThrowingObjectStateMachine
    {
        public event Action OnAirState;
        public event Action OnAirStateExit;
        public event Action OnLandState;
        public event Action OnLandStateExit;
        public event Action OnHandState;
        public event Action OnHandExit;
        public event Action OnCatchState;
        public event Action OnCatchExit;
        public event Action OnCatchAction;
        public event Action OnDropAction;
        public event Action OnThrowAction;

        private StateMachine<ThrowingObjectState, ThrowingObjectTrigger> _stateMachine =
            new StateMachine<ThrowingObjectState, ThrowingObjectTrigger>(ThrowingObjectState.UnknownState);

        public ThrowingObjectState CurrentState
        {
            get { return _stateMachine.State; }
        }

        public void Init()
        {
            // UnknownState is where a new or reset object waits for its first status.
            _stateMachine.Configure(ThrowingObjectState.UnknownState)
                .Permit(ThrowingObjectTrigger.Born, ThrowingObjectState.OnBornState)
                .Permit(ThrowingObjectTrigger.Throw, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Catch, ThrowingObjectState.OnCatchState)
                .Permit(ThrowingObjectTrigger.Land, ThrowingObjectState.OnLandState);

            _stateMachine.Configure(ThrowingObjectState.OnBornState)
                .Permit(ThrowingObjectTrigger.Throw, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Catch, ThrowingObjectState.OnCatchState)
                .Permit(ThrowingObjectTrigger.Land, ThrowingObjectState.OnLandState)
                .Permit(ThrowingObjectTrigger.Drop, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Reset, ThrowingObjectState.UnknownState);

            // The catch state is passed through: its listener fires AnimationEnd at once.
            _stateMachine.Configure(ThrowingObjectState.OnCatchState)
                .OnEntry(() => Raise(OnCatchState))
                .OnExit(() => Raise(OnCatchExit))
                .Permit(ThrowingObjectTrigger.AnimationEnd, ThrowingObjectState.OnHandState)
                .Permit(ThrowingObjectTrigger.Reset, ThrowingObjectState.UnknownState);

            // The catch action runs before the hand state's own listeners, so the holder has
            // taken the object when OnHandState is raised. Leaving the hand by Throw or Drop runs
            // the matching action while the holder is still known.
            _stateMachine.Configure(ThrowingObjectState.OnHandState)
                .OnEntry(() => { Raise(OnCatchAction); Raise(OnHandState); })
                .OnExit(t =>
                {
                    Raise(OnHandExit);
                    if (t.Trigger == ThrowingObjectTrigger.Throw) Raise(OnThrowAction);
                    else if (t.Trigger == ThrowingObjectTrigger.Drop) Raise(OnDropAction);
                })
                .Permit(ThrowingObjectTrigger.Throw, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Drop, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Reset, ThrowingObjectState.UnknownState);

            _stateMachine.Configure(ThrowingObjectState.OnAirState)
                .OnEntry(() => Raise(OnAirState))
                .OnExit(() => Raise(OnAirStateExit))
                .Permit(ThrowingObjectTrigger.Land, ThrowingObjectState.OnLandState)
                .Permit(ThrowingObjectTrigger.Catch, ThrowingObjectState.OnCatchState)
                .Permit(ThrowingObjectTrigger.Reset, ThrowingObjectState.UnknownState);

            _stateMachine.Configure(ThrowingObjectState.OnLandState)
                .OnEntry(() => Raise(OnLandState))
                .OnExit(() => Raise(OnLandStateExit))
                .Permit(ThrowingObjectTrigger.Throw, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Catch, ThrowingObjectState.OnCatchState)
                .Permit(ThrowingObjectTrigger.Drop, ThrowingObjectState.OnAirState)
                .Permit(ThrowingObjectTrigger.Reset, ThrowingObjectState.UnknownState);

            // A trigger the current state doesn't permit is ignored.
            _stateMachine.OnUnhandledTrigger((state, trigger) => { });
        }

        /// <summary>
        /// Returns false and does nothing when the trigger is not permitted in the current state.
        /// </summary>
        public bool ChangeStateOn(ThrowingObjectTrigger trigger)
        {
            if (!_stateMachine.CanFire(trigger))
            {
                return false;
            }
            _stateMachine.Fire(trigger);
            return true;
        }

        private static void Raise(Action handler)
        {
            if (handler != null) handler();
        }
    }
}
