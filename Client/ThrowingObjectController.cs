/*
 * Drives one throwable object on the client. Start finds missing components and wires the
 * handler's network events to this class and the view. It also subscribes to the state machine's
 * enter, exit and action callbacks, then calls Reset. Network statuses (air, hand, land, dropping,
 * eaten) become triggers, reparent the object, toggle transform sync and set render order. State
 * callbacks play animations, size the shadow and run particles, while action callbacks tell the
 * owning hero to catch, drop or throw. Reset rebuilds everything from the latest deserialized
 * data, and the static SelfDestroy returns the object to its pools.
 */
using Assets.Code.Control;
using MeltaLin.Protocol;
using ProjectHuoGuoHero.Code;
using ProjectHuoGuoHero.Code.States;
using UnityEngine;
using ProjectHuoGuoHero.Code.Views;

public class ThrowingObjectController : MonoBehaviour
{
	public ThrowingObjectMessageHandler Handler;
	public ThrowingObjectViewController ViewController;
	/// <summary>
	/// One state machine per object; Start calls Init before attaching any callbacks.
	/// </summary>
	private ThrowingObjectStateMachine _stateMachine = new ThrowingObjectStateMachine();
	private Assets.Code.Core.GlobalEventArgs _eventArg = new Assets.Code.Core.GlobalEventArgs();

	public GameServer.ServerGameEngine.Network.Client.LidgrenTransformSnapShot NetSyncObject;

	public Transform ShadowTransform;

	public Renderer ThrowObjectRenderer;

	public ParticleSystem FlyingParticle;

	public ParticleSystem DecorationParticle;

	public static event System.Action<string, GameObject> OnCreated;

	public GameObject ParticlePosition;

	public RangeObject RangeObject;

	public string DisappearEffectName;

	protected bool _isObstacle = false;

	/// <summary>
	/// The hero holding this object. HandleObjectOnHand sets it, and leaving the hand (air,
	/// dropping, eaten) clears it. The catch, drop and throw actions do nothing while it is null.
	/// </summary>
	private HeroNetController OwnerController;
	/// <summary>
	/// Start sets this to null and nothing else assigns it, so each SetParent(_originParent)
	/// detaches the object to the scene root.
	/// </summary>
	private Transform _originParent;
	private bool _isThrowingFromPlayer;
	/// <summary>
	/// The view colour captured in Start. Reset restores it, and OnValueUpdate scales it for the
	/// removal flash.
	/// </summary>
	private Color _originValue;

	/// <summary>
	/// Copied from IsContainRune on each Reset and cleared once the object is caught by an owner.
	/// </summary>
	private bool _localRuneRecord;

	private EffectObject _specialEffectObject;
    private ItemBuffState _buffState;
    private ParticleEffectObject _flyingParticleEffectObject;
    private ParticleEffectObject _decorationParticleEffectObject;

    /// <summary>
    /// Returns 0 when no handler is attached.
    /// </summary>
    public int ItemId
    {
        get
        {
            if (Handler==null)
            {
                return 0;
            }
            return Handler.ObjectInfo.ItemId;
        }
    }

    /// <summary>
    /// Integer arithmetic on the item id. For example, 1010503 gives SkillId (1010503 - 1000000) /
    /// 100 = 105 and SkillLevel 3. With ItemId 0, SkillId is -10000.
    /// </summary>
    public int SkillId { get { return (ItemId - 1000000) / 100; } }
    public int SkillLevel { get { return ItemId % 100; } }

    public ThrowingObjectState CurrentState { get { return _stateMachine.CurrentState; } }

    /// <summary>
    /// Any skill id up to 109, including the -10000 from ItemId 0, counts as normal. SelfDestroy
    /// flashes normal items and plays a disappear effect for the rest.
    /// </summary>
    public bool IsNormalItem()
    {
        return SkillId <= 109;
    }
    
    private void Start()
    {
        Code.Control.RangeEventController.Instance.RegisterRangeObject(this.RangeObject);
        if (Handler == null)
        {
            Handler = this.gameObject.GetComponent<ThrowingObjectMessageHandler>();
        }

        if (NetSyncObject == null)
        {
            NetSyncObject = this.gameObject.GetComponent<GameServer.ServerGameEngine.Network.Client.LidgrenTransformSnapShot>();
        }

        // extents.x is half the renderer's width, so the trail emits from a circle about as wide
        // as the object.
        if (FlyingParticle != null)
        {
            var shapeModule = FlyingParticle.shape;
            shapeModule.radius = ThrowObjectRenderer.bounds.extents.x;
        }

        if (Handler != null)
        {
            Handler.OnKeyValue = OnKeyValue;
        }

        // Handler must be non-null from here on; these subscriptions dereference it without a
        // check.
        Handler.OnAir += HandleObjectOnAir;
        Handler.OnHand += HandleObjectOnHand;
        Handler.OnLand += HandleObjectOnLand;
        Handler.OnDropping += HandleObjectOnDropping;
        Handler.OnEaten += HandleObjectOnEaten;
        Handler.OnReseted += ViewController.HandleObjectReseted;
        Handler.OnReseting += ViewController.HandleObjectReseting;
        // OnReseting has two subscribers, and they run in subscription order: the view's handler
        // first, then OnResetting.
        Handler.OnReseting += OnResetting;
        // Every fresh deserialization of the object's state re-runs Reset.
        Handler.OnDeserialized += Reset;

        _stateMachine.Init();
        _stateMachine.OnAirState += HandleOnAirState;
        _stateMachine.OnAirStateExit += HandleOnAirStateExit;

        _stateMachine.OnLandState += HandleOnLandState;
        _stateMachine.OnLandStateExit += HandleOnLandStateExit;

        _stateMachine.OnHandState += HandleOnHandState;
        _stateMachine.OnHandExit += HandleOnHandExit;

        _stateMachine.OnCatchState += HandleOnCatchState;
        _stateMachine.OnCatchExit += HandleOnCatchExit;

        _stateMachine.OnCatchAction += HandleCatchAction;
        _stateMachine.OnDropAction += HandleDropAction;
        _stateMachine.OnThrowAction += HandleThrowAction;
        // Captured before the first Reset, because Reset restores this colour.
        _originValue = ViewController.GetColor();
        _originParent = null;
        // Applies whatever ObjectInfo and SyncInfo hold now, which are the defaults if nothing has
        // been deserialized yet.
        Reset();
    }

    /// <summary>
    /// Swaps the pooled trail and decoration effects to match the current SkillId. It first returns
    /// any effects borrowed earlier, then picks names by skill id and borrows new ones, attaching
    /// them at ParticlePosition. Reset calls it each time, so the effects follow item changes.
    /// </summary>
    private void InitItemSkillSpecial()
    {
        if ( _flyingParticleEffectObject!=null)
        {
            // The field is cleared before the effect goes back to the pool, so the air state
            // cannot play a particle the pool may hand to another object.
            FlyingParticle = null;
            SpecialEffectManager.Instance.ReturnParticleEffect( _flyingParticleEffectObject );
            _flyingParticleEffectObject = null;
        }

        if ( _decorationParticleEffectObject != null)
        {
            DecorationParticle = null;
            SpecialEffectManager.Instance.ReturnParticleEffect( _decorationParticleEffectObject );
            _decorationParticleEffectObject = null;
        }

        string flyingEffectName = null;
        string decorationEffectName = null;
        string disappearEffectName = "BoxDisappear";
        // Skill ids not listed fall to the default trail and keep "BoxDisappear", as the gift
        // boxes do.
        switch ((Code.Control.ItemControllers.ItemSkillId)SkillId)
        {
            case Code.Control.ItemControllers.ItemSkillId.Octopus:
                flyingEffectName = "OctopusTrail";
                disappearEffectName = "OctopusDisappear2";
                break;
            case Code.Control.ItemControllers.ItemSkillId.BombSlippery:
            case Code.Control.ItemControllers.ItemSkillId.BombSlow:
                flyingEffectName = "ItemTrailParticle";
                disappearEffectName = "BombExplosion";
                break;
            case Code.Control.ItemControllers.ItemSkillId.GiftBoxA1:
            case Code.Control.ItemControllers.ItemSkillId.GiftBoxA2:
                decorationEffectName = "GiftStar";
                flyingEffectName = "GiftBoxTrail";
                break;
            default:
                flyingEffectName = "ItemTrailParticle";
                break;
        }

        DisappearEffectName = disappearEffectName;

        if (flyingEffectName != null)
        {
            var ps = SpecialEffectManager.Instance.GetEffect(flyingEffectName);
            if (ps != null)
            {
                var gameObject = ps.GetGameObject();
                gameObject.transform.SetParent(ParticlePosition.transform);
                gameObject.transform.localPosition = Vector3.zero;
                gameObject.transform.localRotation = Quaternion.identity;
                FlyingParticle = ps.Particle;
            }
            // Stored even when the pool returned null, so the next call's null check skips
            // returning it.
            _flyingParticleEffectObject = ps;
        }

        if (decorationEffectName != null)
        {
            var gs = SpecialEffectManager.Instance.GetEffect(decorationEffectName);
            if (gs != null)
            {
                var go = gs.Effect;
                go.transform.SetParent(ParticlePosition.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                DecorationParticle = gs.Particle;
            }
            _decorationParticleEffectObject = gs;
        }
    }

	private void OnDestroy()
	{
        Code.Control.RangeEventController.Instance.UnregisterRangeObject(this.RangeObject);
        if (Handler != null)
        {
            Handler.OnAir -= HandleObjectOnAir;
            Handler.OnHand -= HandleObjectOnHand;
            Handler.OnLand -= HandleObjectOnLand;
            Handler.OnDropping -= HandleObjectOnDropping;
            Handler.OnEaten -= HandleObjectOnEaten;
            Handler.OnReseted -= ViewController.HandleObjectReseted;
            Handler.OnReseting -= ViewController.HandleObjectReseting;
            Handler.OnDeserialized -= Reset;
            Handler.OnReseting -= OnResetting;
        }

		_stateMachine.OnAirState -= HandleOnAirState;

		_stateMachine.OnLandState -= HandleOnLandState;

		_stateMachine.OnHandState -= HandleOnHandState;
		_stateMachine.OnHandExit -= HandleOnHandExit;

		_stateMachine.OnCatchAction -= HandleCatchAction;
		_stateMachine.OnCatchExit -= HandleOnCatchExit;

		_stateMachine.OnDropAction -= HandleDropAction;
		_stateMachine.OnThrowAction -= HandleThrowAction;
	}

	/// <summary>
	/// Re-applies the full deserialized state. It sets count, skin, scale and rune flag, resets the
	/// state machine and replays the server status. It then restores the colour, reactivates the
	/// object, re-picks effects and turns transform sync on.
	/// </summary>
	public void Reset()
	{
		NeedHide(false);
		var oldSkinName = Handler.ObjectInfo.SkinName;
		ViewController.LeftCount = Handler.ObjectInfo.LeftCount;
		ViewController.SkinName = Handler.ObjectInfo.SkinName;
	    if (OnCreated != null)
	    {
	        OnCreated(Handler.ObjectInfo.SkinName, this.gameObject);
	    }

		ViewController.ChangeSkin(oldSkinName, Handler.ObjectInfo.ObjectScale, true);
		ViewController.ResetScale();
		_localRuneRecord = Handler.ObjectInfo.IsContainRune;
		Logger.Log("Handler info leftcount " + Handler.ObjectInfo.LeftCount + " Is contain rune" +Handler.ObjectInfo.IsContainRune);
		// The Reset trigger clears the state machine before the server status is replayed below.
		_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Reset);
		transform.SetParent(_originParent);
		// Built from SyncInfo so the current server status goes through the same handlers used for
		// live status changes.
		var netInfo = new ThrowingObjectInfo
		{
			PlayerNetId = (uint) Handler.SyncInfo.PlayerNetId,
			LeftUsedCount = Handler.ObjectInfo.LeftCount,
		};

		// Only AIR, HAND and LAND are replayed; any other status value fires the Born trigger
		// instead.
		switch ((ThrowingObjectChangeRsp.Status)Handler.SyncInfo.CurrentState)
		{
			case ThrowingObjectChangeRsp.Status.AIR:
				HandleObjectOnAir(netInfo);
				break;
			case ThrowingObjectChangeRsp.Status.HAND:
				HandleObjectOnHand(netInfo);
				break;
			case ThrowingObjectChangeRsp.Status.LAND:
				HandleObjectOnLand(netInfo);
				break;
			default:
				_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Born);
				break;
		}
		ViewController.SetColor(_originValue);
		gameObject.SetActive(true);
	    // Runs after the replay, so effects match the item id just deserialized.
	    InitItemSkillSpecial();
        NetSyncObject.StartSync = true;
	}

	private void HandleOnAirState()
	{
		ViewController.OnAirAnimation();
		// The shadow is half size in the air, full size on land and zero in the hand.
		var scale = 0.5f;
		if (ShadowTransform)
		{
			ShadowTransform.localScale = new Vector3(scale, scale, scale);
		}
        
        // The trail plays only when the range controller's distance check passes for the current
        // position.
        if( Code.Control.RangeEventController.Instance.DistanceCheck( this.transform.position ,null ) && FlyingParticle != null)
        { 
            FlyingParticle.Play(true);
        }
	}

	private void HandleOnAirStateExit()
	{
        if (FlyingParticle != null)
        {
            FlyingParticle.Stop(true);
        }
	}

	private void HandleOnLandState()
	{
        // Animation is enabled here only when the range object is active; leaving the land state
        // disables it again.
        if (this.RangeObject.Active)
	    {
            ViewController.SetAnimationEnable(true);
	    }
		
		ViewController.OnLandAnimation();
		var scale = 1f;
		if (ShadowTransform)
		{
			ShadowTransform.localScale = new Vector3(scale, scale, scale);
		}
        Code.Control.RangeEventController.Instance.SendGlobalEffectEvent("CollideEffect", this.transform.position, "fall", this.transform.position);
       
    }

    private void HandleOnLandStateExit()
    {
        ViewController.SetAnimationEnable(false);
    }

    private void HandleOnHandState()
	{
		ViewController.OnHandAnimation();
		var scale = 0f;
		if (ShadowTransform)
		{
			ShadowTransform.localScale = new Vector3(scale, scale, scale);
			ShadowTransform.localPosition = Vector2.zero;
		}
	}

	private void HandleOnHandExit()
	{
		NeedHide(false);
	}

	private void HandleOnCatchExit()
	{
		NeedHide(false);
	}

	/// <summary>
	/// The catch state has no work of its own and moves on at once with AnimationEnd.
	/// </summary>
	private void HandleOnCatchState()
	{
		_stateMachine.ChangeStateOn(ThrowingObjectTrigger.AnimationEnd);
	}

	/// <summary>
	/// Fired by the state machine. It hands this transform to the owner and clears the local rune
	/// flag, but only when an owner is set.
	/// </summary>
	private void HandleCatchAction()
	{
		Logger.Log("Catch action");
		_isThrowingFromPlayer = false;
		if (OwnerController != null)
		{
		    Logger.Log("Catch action has owner and send catch to owner " + OwnerController.MyStateMachine.CurrentState);
			OwnerController.CatchWith(this.transform);
			if (_localRuneRecord)
			{
				_localRuneRecord = false;
			}
		}
	}

	private void HandleDropAction()
	{
		if (OwnerController != null)
		{
		 // The result of the hero's Drop trigger is only logged; ThrowOrDropWith runs whatever it
		 // returns.
		 var rst  =	OwnerController.MyStateMachine.ChangeStateOn(HeroEventTrigger.Drop);
			Logger.Log("Handle drop" + rst);
			OwnerController.ThrowOrDropWith(this.transform);
			ViewController.SetRenderOrder(0);
		}
	}

	private void HandleThrowAction()
	{
		if (OwnerController != null)
		{
			Logger.Log("Handle throw" + OwnerController.HeroObject.CarryCount);
			OwnerController.MyStateMachine.ChangeStateOn(HeroEventTrigger.Throw, OwnerController, HeroEventTrigger.Move, 0.5f);
			OwnerController.ThrowOrDropWith(this.transform);

			// Only a player-controlled owner raises the global "ThrowItem" event, with the skill
			// id in Arg0. The same _eventArg instance is reused on every send.
			if (OwnerController.IsPlayer)
			{
				_isThrowingFromPlayer = true;
				_eventArg.Arg0 = SkillId;
				Assets.Code.Core.GlobalEvent.Instance.SendEvent("ThrowItem", OwnerController, _eventArg);
			}
			else
			{
				_isThrowingFromPlayer = false;
			}
		}
	}

	/// <summary>
	/// The Throw trigger fires before OwnerController is cleared, so actions raised during that
	/// transition still find the owner.
	/// </summary>
	public void HandleObjectOnAir(ThrowingObjectInfo info)
	{
		NeedHide(false);
		ViewController.LeftCount = info.LeftUsedCount;
		_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Throw);
		NetSyncObject.StartSync = true;
		if (OwnerController != null)
		{
			// The owner's position is saved first, because detaching and zeroing localPosition
			// would move the object; it is then placed where the hero was.
			var position = OwnerController.transform.position;
			transform.SetParent(_originParent);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			transform.position = position;
			OwnerController = null;
		}
		// Render order is 10 while flying and goes back to 0 on landing, dropping, eating or
		// dropping from the owner.
		ViewController.SetRenderOrder(10);
	}

	public void HandleObjectOnHand(ThrowingObjectInfo info)
	{
		ViewController.LeftCount = info.LeftUsedCount;
		// If the hero is not found, only LeftCount changes and the state machine is left as it
		// was.
		var hero = HeroManager.Instance.GetHero(info.PlayerNetId);
		if (hero != null)
		{
			OwnerController = (HeroNetController) hero;
			_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Catch);
			// Transform sync is off while held.
			NetSyncObject.StartSync = false;
			// The object is hidden exactly when its holder is hidden.
			NeedHide(OwnerController.IsHide);
		}
	}

	public void HandleObjectOnLand(ThrowingObjectInfo info)
	{
		NeedHide(false);
		ViewController.LeftCount = info.LeftUsedCount;
		_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Land);
		NetSyncObject.StartSync = true;
		ViewController.SetRenderOrder(0);
	}

	/// <summary>
	/// Detaches from the owner like dropping, then also resets render order and hides the object.
	/// </summary>
	public void HandleObjectOnEaten(ThrowingObjectInfo info)
	{
		_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Drop);
		NetSyncObject.StartSync = true;
		if (OwnerController != null)
		{
			var position = OwnerController.transform.position;
			transform.SetParent(_originParent);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			transform.position = position;
			OwnerController = null;
		}
		ViewController.SetRenderOrder(0);
		NeedHide(true);
	}

	public void HandleObjectOnDropping(ThrowingObjectInfo info)
	{
		_stateMachine.ChangeStateOn(ThrowingObjectTrigger.Drop);
		NetSyncObject.StartSync = true;
		if (OwnerController != null)
		{
			var position = OwnerController.transform.position;
			transform.SetParent(_originParent);
			transform.localPosition = Vector3.zero;
			transform.localScale = Vector3.one;
			transform.position = position;
			OwnerController = null;
		}
	}

	public void NeedHide(bool hide)
	{
		ViewController.Hide(hide);
	}

	public void ChangeOpacity(float v)
	{
	}

	public void OnReset(object obj)
	{
		ViewController.ResetScale();
	}

	private void OnResetting(ThrowingObjectInfo info)
	{
		NetSyncObject.StartSync = true;
	}

	/// <summary>
	/// Static removal callback for pooled objects; the object must carry this controller. A normal
	/// item flashes if on screen and gets a 0.8 delay, which is passed to ResetItemObject. Any
	/// other item plays its disappear effect if on screen and has no delay. Both kinds are then
	/// returned to their containers, and the result is always true.
	/// </summary>
	public static bool SelfDestroy(uint prefabId, GameObject obj)
	{
		var controller = obj.GetComponent<ThrowingObjectController>();

	    var isNormalItem = controller.IsNormalItem();
	    var delay = 0f;
		var isOnScreen = Code.Control.RangeEventController.Instance.DistanceCheck(obj.transform.position, null);
	    if (isNormalItem)
	    {
		    if (isOnScreen)
		    {
			    // iTween calls OnValueUpdate by name on obj with values ping-ponging between 1.0
			    // and 0.75, two loops of 0.1 s each.
			    iTween.ValueTo(obj, iTween.Hash("from", 1.0f, "to", 0.75f, "looptype", iTween.LoopType.pingPong,
				    "loopcount", 2f, "time", 0.1f, "easetype", iTween.EaseType.easeInOutSine, "onupdate", "OnValueUpdate"));
		    }
		    delay = 0.8f;
	    }
	    else
	    {
		    if (isOnScreen && 
                string.IsNullOrEmpty(controller.DisappearEffectName)==false)
		    {
		        SpecialEffectManager.Instance.PlayParticalEffect(controller.DisappearEffectName, obj.transform.position, 2);
		    }
	    }

		var baseReturnObject = ObjectContainerManager.Instance.ResetContainer(prefabId, obj);
		ItemObjectManager.Instance.ResetItemObject(prefabId, (ThrowingObjectContainer) baseReturnObject, delay);
		return true;
	}

	/// <summary>
	/// With v from 1 down to 0.75, the colour dims to 75% and back.
	/// </summary>
	public void OnValueUpdate(float v)
	{
		ViewController.SetColor(_originValue*v);
	}

    /// <summary>
    /// Only BuffStateChange is handled. The stored state is passed as the old value before it is
    /// overwritten, so the comparison sees the real change.
    /// </summary>
    private void OnKeyValue(ProtoKeyValue keyValue)
    {
        KeyType key = (KeyType) keyValue.Key;
        switch (key)
        {
            case KeyType.BuffStateChange:
                OnBuffStateChange(_buffState, (ItemBuffState) keyValue.Value);
                _buffState = (ItemBuffState)keyValue.Value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Compares flags by XOR. For example, old AttackUp (1) and new FallOff (2) give diff 3. The
    /// AttackUp branch is then taken and removes the particle, and the FallOff bit is not handled
    /// in that same call because of the else-if.
    /// </summary>
    private void OnBuffStateChange(ItemBuffState oldValue, ItemBuffState newValue)
    {
        ItemBuffState diff = oldValue ^ newValue;
        if ((diff & ItemBuffState.AttackUp) != ItemBuffState.None )
        {
            if ((newValue & ItemBuffState.AttackUp) != ItemBuffState.None)
            {
                // Any attached buff effect is detached, stopped and returned first, so at most one
                // is ever held.
                if (_buffParticle != null)
                {
                    _buffParticle.Effect.transform.SetParent(null);
                    _buffParticle.Particle.Stop(true);
                    SpecialEffectManager.Instance.ReturnParticleEffect(_buffParticle);
                    _buffParticle = null;
                }
                var buffEffect = SpecialEffectManager.Instance.GetEffect("AttackUpParticle");
                // If the pool has none, _buffParticle stays null.
                if (buffEffect == null)
                {
                    return;
                }

                var gameObject = buffEffect.Effect;
                gameObject.transform.SetParent(this.transform);
                gameObject.transform.localPosition = Vector3.zero;
                buffEffect.Particle.Play(true);
                _buffParticle = buffEffect;
            }
            else
            {
                if (_buffParticle != null)
                {
                    _buffParticle.Effect.transform.SetParent(null);
                    _buffParticle.Particle.Stop(true);
                    SpecialEffectManager.Instance.ReturnParticleEffect(_buffParticle);
                    _buffParticle = null;
                }
            }
        }
        else if((diff &ItemBuffState.FallOff  )!= ItemBuffState.None)
        {
            if ((newValue & ItemBuffState.FallOff) != ItemBuffState.None)
            {
                // Sync stops while the scale change runs; clearing the flag turns sync back on.
                NetSyncObject.StartSync = false;
                ViewController.ChangeScaleTo(0,1.1f);
            }
            else
            {
                NetSyncObject.StartSync = true;
            }
        }
    }

    /// <summary>
    /// The attack-up effect currently attached to this object, or null when none is.
    /// </summary>
    private ParticleEffectObject _buffParticle;

    /// <summary>
    /// Flags, so the values combine and are tested bitwise.
    /// </summary>
    [System.Flags]
    public enum ItemBuffState
    {
        None = 0x0,
        AttackUp = 0x1,
        FallOff = 0x2,
    }

    public enum KeyType
    {
        BuffStateChange = 1,
    }
}
