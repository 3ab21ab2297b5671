/*
 * Wraps a Stateless state machine that tracks the hero's animation state through birth, moving,
 * rushing, catching, carrying, throwing, falling and dying. Init must be called once before any
 * trigger. It configures the allowed transitions and wires each state's entry action to a private
 * _Do method, which raises the matching public event. Callers fire triggers through ChangeStateOn,
 * which quietly refuses triggers the current state does not allow and can schedule a follow-up
 * trigger as a coroutine. The carry count and IsAnimationReady gate several transitions, so the
 * owner must keep them current.
 */
using System;
using System.Collections;
using Stateless;
using UnityEngine;

public class HeroStateMachine
{
    public event Action OnPreBorn;
    public event Action OnBorn;
    public event Action OnMove;
    public event Action OnRush;
    public event Action OnRushExit;
    public event Action OnDie;
    public event Action OnDead;
    public event Action OnCatch;
    public event Action OnMoveWithThing;
    public event Action OnThrow;
    public event Action OnFall;

    /// <summary>
    /// Number of carried items as last reported through HandleCarryCountChanged; the guards below
    /// compare it with 0 and 1.
    /// </summary>
    private int _carryCount;
    private StateMachine<HeroState, HeroEventTrigger> _stateMachine =
        new StateMachine<HeroState, HeroEventTrigger>(HeroState.UnknownState);
    /// <summary>
    /// Gates the AnimationEnd and Move transitions out of CatchState and ThrowState; while it is
    /// false those triggers are refused.
    /// </summary>
    public bool IsAnimationReady = true;

    public HeroStateMachine()
    {
        
    }
    public HeroState CurrentState
    {
        get { return _stateMachine.State; }
    }

    public bool IsDead
    {
        // Relies on enum order: DieState and every value declared after it (DeadState and any
        // later ones) count as dead, except FallState, from which the hero can recover.
        get { return _stateMachine.State >= HeroState.DieState && _stateMachine.State != HeroState.FallState; }
    }
    /// <summary>
    /// The count is stored before Drop fires so the Drop guards see the new value. A count of 0
    /// moves CatchState or MoveWithThingState to MoveState; in other states Drop is refused.
    /// </summary>
    public void HandleCarryCountChanged(int cc)
    {
        _carryCount = cc;
        if (_carryCount == 0)
        {
            // drop
            ChangeStateOn(HeroEventTrigger.Drop);
        }
    }
    public void Init()
    {
        
        // From UnknownState, Catch jumps straight to MoveWithThingState without passing through
        // CatchState or its catch action.
        _stateMachine.Configure(HeroState.UnknownState)
            .Permit(HeroEventTrigger.Born, HeroState.BornState)
            .Permit(HeroEventTrigger.Move, HeroState.MoveState)
            .Permit(HeroEventTrigger.Catch, HeroState.MoveWithThingState)
            .Permit(HeroEventTrigger.Die, HeroState.DieState);
        
        // BornState leaves only on AnimationEnd. _DoBorn fires that itself when OnBorn has no
        // subscriber, so the hero then goes straight on to MoveState.
        _stateMachine.Configure(HeroState.BornState)
            .OnEntry(() => HandleBorn("born"))
            .Permit(HeroEventTrigger.AnimationEnd, HeroState.MoveState);

        _stateMachine.Configure(HeroState.MoveState)
            .OnEntry(() => HandleMove("move"))
            .Permit(HeroEventTrigger.Rush, HeroState.RushState)
            .Permit(HeroEventTrigger.Catch, HeroState.CatchState)
            .Permit(HeroEventTrigger.Fall, HeroState.FallState)
            .Permit(HeroEventTrigger.Die, HeroState.DieState);

        // A repeated Catch re-enters this state and re-runs the catch action. Drop leaves only at
        // a carry count of 0, and AnimationEnd moves to carrying only while IsAnimationReady is
        // true.
        _stateMachine.Configure(HeroState.CatchState)
            .OnEntry(() => HandleCatch("catch"))
            .Permit(HeroEventTrigger.Rush, HeroState.RushState)
            .Permit(HeroEventTrigger.Throw, HeroState.ThrowState)
            .PermitReentry(HeroEventTrigger.Catch)
            .Permit(HeroEventTrigger.Fall, HeroState.FallState)
            .Permit(HeroEventTrigger.Die, HeroState.DieState)
            .Permit(HeroEventTrigger.MoveWithThing, HeroState.MoveWithThingState)

            .PermitIf(HeroEventTrigger.Drop, HeroState.MoveState, () => _carryCount == 0)
            .PermitIf(HeroEventTrigger.AnimationEnd, HeroState.MoveWithThingState, () => IsAnimationReady);
            

        // Drop goes to MoveState at count 0 and re-enters this state, re-running its entry action,
        // at counts above 1. At count 1 neither Drop guard holds.
        _stateMachine.Configure(HeroState.MoveWithThingState)
            .OnEntry(() => HandleMoveWithThing("movewiththing"))
            .Permit(HeroEventTrigger.Catch, HeroState.CatchState)
            .PermitIf(HeroEventTrigger.Drop, HeroState.MoveState, () => _carryCount == 0)
            .PermitReentryIf(HeroEventTrigger.Drop, () => _carryCount > 1)
            .Permit(HeroEventTrigger.Throw, HeroState.ThrowState)
            .Permit(HeroEventTrigger.Rush, HeroState.RushState)
            .Permit(HeroEventTrigger.Fall, HeroState.FallState)
            .Permit(HeroEventTrigger.Die, HeroState.DieState);
        
        // Move and AnimationEnd each have two targets split on the carry count: 0 leads to
        // MoveState and above 0 to MoveWithThingState. Both are refused while IsAnimationReady is
        // false.
        _stateMachine.Configure(HeroState.ThrowState)
            .OnEntry(() => HandleThrow("throw"))
            .Permit(HeroEventTrigger.Fall, HeroState.FallState)
            .Permit(HeroEventTrigger.Die, HeroState.DieState)
            .PermitIf(HeroEventTrigger.Move, HeroState.MoveState, () => IsAnimationReady && _carryCount == 0)
            .PermitIf(HeroEventTrigger.Move, HeroState.MoveWithThingState, () => IsAnimationReady && _carryCount > 0)
            .PermitIf(HeroEventTrigger.AnimationEnd, HeroState.MoveWithThingState, () => IsAnimationReady && _carryCount > 0)
            .PermitIf(HeroEventTrigger.AnimationEnd, HeroState.MoveState, () => IsAnimationReady && _carryCount == 0);

        // OnExit raises OnRushExit on every transition out of rush, whatever the trigger.
        _stateMachine.Configure(HeroState.RushState)
            .OnEntry(() => HandleRush("rush"))
            .OnExit(() => { if (OnRushExit != null) OnRushExit(); } )
            .Permit(HeroEventTrigger.Catch, HeroState.CatchState)
            .PermitIf(HeroEventTrigger.Move, HeroState.MoveState, () => _carryCount == 0)
            .PermitIf(HeroEventTrigger.Move, HeroState.MoveWithThingState, () => _carryCount > 0)
            .Permit(HeroEventTrigger.Fall, HeroState.FallState)
            .Permit(HeroEventTrigger.Die, HeroState.DieState);

        // A dying hero either finishes into DeadState on DieEnd or is reborn directly on Born.
        _stateMachine.Configure(HeroState.DieState)
            .OnEntry(() => HandleDie("die"))
            .Permit(HeroEventTrigger.Born, HeroState.BornState)
            .Permit(HeroEventTrigger.DieEnd, HeroState.DeadState);

        _stateMachine.Configure(HeroState.DeadState)
            .OnEntry(() => HandleDead("dead"))
            .Permit(HeroEventTrigger.Born, HeroState.BornState);
        
        // Born recovers from a fall straight into MoveState or MoveWithThingState, depending on
        // the carry count, without entering BornState or its born action.
        _stateMachine.Configure(HeroState.FallState)
            .OnEntry(() => HandleFall("fall"))
            .PermitIf(HeroEventTrigger.Born, HeroState.MoveState, () => _carryCount == 0)
            .PermitIf(HeroEventTrigger.Born, HeroState.MoveWithThingState, () => _carryCount > 0)
            .Permit(HeroEventTrigger.Die, HeroState.DieState);


        // Without this no-op handler, Stateless would throw on a trigger the current state does
        // not permit.
        _stateMachine.OnUnhandledTrigger((state, trigger) => {});
        // Handlers are set after the Configure calls. This works because the entry lambdas read
        // the Handle fields when they run, not when they are built.
        RegisterActionHandler(_DoBorn, _DoMove, _DoRush, _DoDie, _DoDead,
            _DoMoveWithThing, _DoThrow, _DoCatch, _DoFall);
    }

    Action<string> HandleBorn;
    Action<string> HandleMove;
    Action<string> HandleRush;
    Action<string> HandleDie;
    Action<string> HandleDead;
    Action<string> HandleCatch;
    Action<string> HandleMoveWithThing;
    Action<string> HandleThrow;
    Action<string> HandleFall;

    /// <summary>
    /// Replaces all nine entry handlers at once. Init installs the private _Do methods, so a later
    /// call redirects the state actions away from the public events.
    /// </summary>
    public void RegisterActionHandler(
        Action<string> bornFun,
        Action<string> moveFun,
        Action<string> rushFun,
        Action<string> dieFun,
        Action<string> deadFun,
        Action<string> moveWithThingFun,
        Action<string> throwFun,
        Action<string> catchFun,
        Action<string> fallFun)
    {
        HandleBorn = bornFun;
        HandleMove = moveFun;
        HandleRush = rushFun;
        HandleDie = dieFun;
        HandleDead = deadFun;
        HandleMoveWithThing = moveWithThingFun;
        HandleThrow = throwFun;
        HandleCatch = catchFun;
        HandleFall = fallFun;
    }
    
    /// <summary>
    /// Returns true only when the trigger was allowed and fired. If target is active and enabled
    /// and nextTrigger is not Unknown, nextTrigger fires after waitTime seconds. For example,
    /// ChangeStateOn(Rush, hero, Move, 0.5f) from MoveState enters RushState and tries Move half a
    /// second later.
    /// </summary>
    public bool ChangeStateOn(
        HeroEventTrigger eventTrigger, 
        MonoBehaviour target = null, 
        HeroEventTrigger nextTrigger = HeroEventTrigger.Unknown, 
        float waitTime = 0f)
    {
        var succ = false;
        if (_stateMachine.CanFire(eventTrigger))
        {
            _stateMachine.Fire(eventTrigger);
            succ = true;
        }
        else
        {
            succ = false;
        }
        if (target != null && target.isActiveAndEnabled
            && succ && nextTrigger != HeroEventTrigger.Unknown)
        {
            target.StartCoroutine(DoNextTriggerIn(nextTrigger, waitTime));
        }
        return succ;
    }

    /// <summary>
    /// The delayed trigger is checked against the state at the moment it fires. The coroutine ends
    /// early if target is destroyed or its game object is deactivated.
    /// </summary>
    IEnumerator DoNextTriggerIn(HeroEventTrigger trigger, float timeout)
    {
        yield return new WaitForSeconds(timeout);
        ChangeStateOn(trigger);
    }

    /// <summary>
    /// OnPreBorn always runs first. With no OnBorn subscriber, AnimationEnd is fired at once so
    /// BornState does not stall.
    /// </summary>
    void _DoBorn(string actName)
    {
        if (OnPreBorn != null) OnPreBorn();
        if (OnBorn != null) 
            OnBorn();
        else
            ChangeStateOn(HeroEventTrigger.AnimationEnd);
    }

    void _DoMove(string actName)
    {
        if (OnMove != null) OnMove();
    }

    void _DoRush(string actName)
    {
        if (OnRush != null) OnRush();
    }

    void _DoDie(string actName)
    {
        if (OnDie != null) 
            OnDie();
        else
            ChangeStateOn(HeroEventTrigger.AnimationEnd);
    }

    void _DoDead(string actName)
    {
        if (OnDead != null) OnDead();
    }

    void _DoMoveWithThing(string actName)
    {
        Logger.Log(actName);
        if (OnMoveWithThing != null) OnMoveWithThing();
    }

    void _DoThrow(string actName)
    {

        Logger.Log(actName);
        if (OnThrow != null) OnThrow();
    }

    void _DoCatch(string actname)
    {

        Logger.Log(actname);
        if (OnCatch != null) OnCatch();
    }

    void _DoFall(string actname)
    {
        if (OnFall != null) OnFall();
    }
}
