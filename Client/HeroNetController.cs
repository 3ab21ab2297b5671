/*
 * Drives one networked hero on the client. Awake and Start subscribe to the hero's
 * HeroMessageHandler and HeroObject events, and Start seeds the HeroObject model from
 * MessageHandler.SyncInfo and PlayerNetInfo, so that data must already be present when Start runs.
 * Incoming server data (buffs, skill results, key–value updates, chat, score, death and respawn)
 * becomes state-machine transitions, visuals and GlobalEvent events. When IsPlayer is true, the
 * local player's joystick direction, skill requests and chat go back through the same handler, and
 * the controller also drives the camera, battle canvas, skill cooldown polling and respawn
 * retries. Carried throwing objects sit under ThrowingObjectPosition and are stacked downward by
 * their order on head.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Assets.Code.Control;
using Assets.Code.Core;
using Assets.Code.Models;
using Assets.Code.Models.Skills;
using Assets.Code.Network;
using Assets.Code.Settings;
using Assets.Code.Utils;
using Code.Control;

using GameLogic;
using GameLogic.Models.Buffs;

using GameServer.ServerGameEngine.Network.Client;

using MeltaLin.Protocol;

using MeltaLinServer.GameLogic.Settings;

using PlaneFighter.Code.Controller.UIControllers;

using Spine.Unity;

using UnityEngine;

public class HeroNetController : HeroBaseController
{
    /// <summary>
    /// Seconds before the same chat event id may be sent again; OnGameEvent adds it to Time.time
    /// after each sent chat.
    /// </summary>
    private static float ChatInterval = 1f;

    public HashSet<GameObject> CheckerList = new HashSet<GameObject>();

    /// <summary>
    /// Taken from the same GameObject in Awake. Nearly every network event this class reacts to
    /// comes from it, and every outgoing request goes through it.
    /// </summary>
    public HeroMessageHandler MessageHandler;

    /// <summary>
    /// DoDie turns its syncing off and DoBorn turns it back on. OnRush and OnRushExit swap its sync
    /// method.
    /// </summary>
    public LidgrenTransformSnapShot SyncTransform;

    /// <summary>
    /// Renderer for the protection circle, switched by IsUnderProtection. IsHide hides it only
    /// while protection is on.
    /// </summary>
    public MeshRenderer Circle;

    public SkeletonAnimation CircleAnimation;

    public GameObject ChatPanel;

    /// <summary>
    /// Shown while the weight-driven scale is above 1 (see OnWeightUpdated). It is turned off on
    /// death and at Start.
    /// </summary>
    public GameObject Bigger;

    /// <summary>
    /// Shows incoming chat text. DoDie copies its current text onto the grave stone.
    /// </summary>
    public ChatPanelController ChatController;

    public ScoreCanvasController ScoreController;

    /// <summary>
    /// Parent of all carried throwing objects. A child's index is its stack position, and its scale
    /// is set to the inverse of the hero's scale.
    /// </summary>
    public Transform ThrowingObjectPosition;

    public Collider2D ColliderComp;

    public Collider2D BoxCollider;

    public RangeObject RangeChecker;

    /// <summary>
    /// Measured in degrees, because Update compares it with Vector2.Angle.
    /// </summary>
    public float JoystickMoveAngleThreshold = 0.5f;

    public int DirSectionNum = 4;

    /// <summary>
    /// Camera zoom step applied once when the hero becomes bigger and reversed once when it stops
    /// being bigger.
    /// </summary>
    public float ZoomSizeWhenBigger = 2.0f;

    public Canvas ShadowCanvas;

    public HeroCanvasController CanvasController;

    public GameObject Sprite;

    public TaskPanelController TaskPanel;

    public GameObject StarPanel;

    /// <summary>
    /// Copied into SyncTransform for the local player at Start. When true, Update rotates the hero
    /// toward the joystick on the client.
    /// </summary>
    public bool ClientControlRotation;

    /// <summary>
    /// Starts true so that Awake's assignment of false differs from the stored value and really
    /// switches the circle renderers off. The setter skips equal values.
    /// </summary>
    private bool _isUnderProtection = true;

    // 每帧记录前一方向数据，用于触发方向改变事件
    private Vector2 _prevDir;

    /// <summary>
    /// Found by name only for the local player in Start. OnDestroy touches it only under IsPlayer.
    /// </summary>
    private BattleCanvasController _battleCanvasController;

    // 骷髅墓碑
    private static GraveStoneController _gravePrefab;

    private Vector2 _dirVectorCache;

    private bool _isHidden;

    /// <summary>
    /// Multiplied by Time.deltaTime to form the SmoothDampAngle smooth time. With 1 the smooth time
    /// is one frame; larger values turn the hero more slowly.
    /// </summary>
    public float RotationInterpolateFactor = 1;

    /// <summary>
    /// Velocity state that SmoothDampAngle carries from one frame to the next.
    /// </summary>
    private float _angularVelocity;

    private int _currentDirSection;

    /// <summary>
    /// Set from the respawn message in ShowDeadPosition and read later by the delayed
    /// MoveToDeadPosition.
    /// </summary>
    private Vector2 _respawnPosition;

    private float _nextChatTime;

    /// <summary>
    /// Event id of the last chat actually sent. Only a repeat of this id is throttled.
    /// </summary>
    private string _lastEventId;

    // store dead message to delay hide up
    private object deadMessage;

    /// <summary>
    /// Once set by StopRespawn, StartCheckRespawn stops sending respawn requests and stops
    /// rescheduling itself.
    /// </summary>
    public bool IsStopRespawn;

    private GlobalEventArgs _eventArgs = new GlobalEventArgs();
    /// <summary>
    /// Ice effect started by HandleIceBlockChanged, handed back to SpecialEffectManager when the
    /// ice ends.
    /// </summary>
    private EffectObject _freezeBuffObject;
    /// <summary>
    /// Sync method saved when a rush begins and restored when it ends.
    /// </summary>
    private LidgrenTransformSnapShot.SyncMethod _originalMethod;
    public float Speed = 6;
    /// <summary>
    /// Static, so it is shared by every hero. It holds the parent of the first object any hero
    /// caught, and thrown or dropped objects are reparented to it.
    /// </summary>
    private static Transform targetParent;

    /// <summary>
    /// Next stack slot for CatchWith: it goes up on each catch and down on each throw or drop.
    /// </summary>
    private int _carryCount;

    #region Properties

    /// <summary>
    /// True only while the state machine is in MoveWithThingState, not merely while objects are
    /// parented here.
    /// </summary>
    public bool IsCatchingObject
    { 
        get
        {
            return this.MyStateMachine.CurrentState == HeroState.MoveWithThingState;
        }
    }

    /// <summary>
    ///     保护状态用于保护人物
    /// </summary>
    public bool IsUnderProtection
    {
        get
        {
            return this._isUnderProtection;
        }
        set
        {
            // Assigning the current value again does nothing, so repeated server shield updates do
            // not touch the renderers.
            if (this._isUnderProtection == value)
            {
                return;
            }
            this._isUnderProtection = value;
            this.Circle.enabled = value;
            this.CircleAnimation.enabled = value;
        }
    }

    /// <summary>
    /// 是否隐藏，一般是隐身导致的，隐藏状态下不会被对方看到，被其他的单位指向时需要闪烁一下
    /// </summary>
    public bool IsHide
    {
        get
        {
            return this._isHidden;
        }
        set
        {
            // Every visual part is switched: shadow, circle, Bigger, arrow renderer, canvas, spine
            // and each carried object.
            var val = value;
            this._isHidden = val;
            this.ShadowCanvas.enabled = !val;
            // The circle is only switched while protection is on, so unhiding does not show a
            // circle on an unprotected hero.
            if (this.IsUnderProtection)
            {
                this.Circle.enabled = !val;
            }
            

            // Only an active Bigger is switched off. When val is false the branch is skipped, so
            // unhiding leaves Bigger off until OnWeightUpdated activates it again.
            if (this.Bigger.activeSelf)
            {
                this.Bigger.SetActive(!val);
            }

            // Only the renderer is toggled, because Start, DoDie and DoBorn own the Arrow
            // GameObject's active state.
            if (this.Arrow.activeSelf)
            {
                this.Arrow.GetComponent<Renderer>().enabled = !val;
            }

            if (this.CanvasController != null)
            {
                this.CanvasController.NeedHide(val);
            }

            if (this.SpineController != null)
            {
                this.SpineController.Hide(val);
            }

            // Each child of ThrowingObjectPosition must carry a ThrowingObjectController, so
            // carried objects hide and show together with the hero.
            for (int i = 0, count = this.ThrowingObjectPosition.childCount; i < count; i++)
            {
                var throwingObjectController = this.ThrowingObjectPosition.GetChild(i).GetComponent<ThrowingObjectController>();
                throwingObjectController.NeedHide(this._isHidden);
            }
                
        }
    }

    #endregion

    #region Unitys

    private void Awake()
    {
        // HeroObject is used just below, right after base.Awake.
        base.Awake();

        this.MessageHandler = this.GetComponent<HeroMessageHandler>();
        // OnDie has two subscribers, the static NotifyController.OnPlayerDie and this instance's
        // OnDie.
        this.MessageHandler.OnDie += NotifyController.OnPlayerDie;
        this.MessageHandler.OnDie += this.OnDie;
        this.MessageHandler.OnBorn += this.OnBorn;
        this.MessageHandler.OnNeedAI += OnNeedAI;
        this.MessageHandler.OnBuffChanged += this.OnRecieveBuffChanged;
        this.MessageHandler.OnSkillUsed += this.OnRecieveSkill;
        this.MessageHandler.OnSkillInfoChanged += this.OnSkillInfoChanged;
        this.MessageHandler.OnChatMessage += this.OnChatMessage;
        this.MessageHandler.OnUpdateKeyValue += this.OnUpdateKeyValue;
        this.MessageHandler.OnScoreUpdate += OnScoreUpdate;
        this.HeroObject.OnSpeedUpUpdated += OnSpeedUpUpdated;
        this.HeroObject.OnWeightUpdated += OnWeightUpdated;
        this.HeroObject.OnInvisibleChanged += OnInvisibleUpdated;
        this.HeroObject.OnCrossingChanged += OnCrossingUpdated;

        // Because the field starts true, this switches off Circle and CircleAnimation until
        // OnBornAction or a shield update turns protection on.
        this.IsUnderProtection = false;
        // The grave prefab is loaded from Resources once and cached in a static field for all
        // heroes.
        if (_gravePrefab == null)
        {
            _gravePrefab = Resources.Load<GraveStoneController>("Prefabs/GraveStone");
        }
    }

    /// <summary>
    /// Activates the range checker, waits half a second, then asks RangeEventController to evaluate
    /// it. Start and PreBornAction run it only for heroes that are not the local player.
    /// </summary>
    private IEnumerator CheckerTask()
    {
        this.RangeChecker.Active = true;
        yield return new WaitForSeconds(0.5f);
        RangeEventController.Instance.CheckSelfActive(this.RangeChecker);
    }

    private void Start()
    {
        base.Start();
        // Local-player setup: this hero becomes the range, camera and task-manager reference.
        if (this.IsPlayer)
        {
            RangeEventController.Instance.RegisterHero(gameObject);
            BattleCameraController.Instance.Controller = this;
            PlayerSettings.Instance.TaskManager.PlayerController = this;
            // Widens the camera by ViewSizeScale percent. For example, orthographicSize 10 with
            // ViewSizeScale 20 gives 10 × 1.2 = 12.
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.UpdateScreenSize(
                Camera.main.orthographicSize * (1 + (MessageHandler.SyncInfo.ViewSizeScale / 100f)),
                0f,
                Com.LuisPedroFonseca.ProCamera2D.EaseType.Linear);
            this.HeroObject.OnRankChanged += OnRankChanged;

        }
        else
        {
            this.StartCoroutine(this.CheckerTask());
        }


        // Each call stores the network id in HeroObject and passes the same value to the spine
        // coroutine. RegisterPlayerAvatar then reads the ids back from HeroObject.
        this.StartCoroutine(
            this.SpineController.ChangeShape(this.HeroObject.ShapeId = this.MessageHandler.PlayerNetInfo.ShapeId));
        this.StartCoroutine(
            this.SpineController.ChangeFace(this.HeroObject.FaceId = this.MessageHandler.PlayerNetInfo.FaceId));
        this.StartCoroutine(
            this.SpineController.ChangeGlass(this.HeroObject.GlassId = this.MessageHandler.PlayerNetInfo.GlassId));
        this.StartCoroutine(
            this.SpineController.ChangeHat(this.HeroObject.HatId = this.MessageHandler.PlayerNetInfo.HatId));
        NotifyController.RegisterPlayerAvatar(
            this.HeroObject.ShapeId,
            this.HeroObject.FaceId,
            this.HeroObject.HatId,
            this.HeroObject.GlassId);

        // Restores objects the hero already carries when it appears. Net ids with no local network
        // object are skipped.
        int throwingObjectNetId = 0;
        var carriedThings = this.MessageHandler.SyncInfo.ThrowingObjectNetIdList.Count;
        if (carriedThings > 0)
        {
            for (int i = 0; i < carriedThings; i++)
            {
                throwingObjectNetId = this.MessageHandler.SyncInfo.ThrowingObjectNetIdList[i];
                var throwingObject = NetworkManager.Instance.Client.GetNetworkObject((uint)throwingObjectNetId);
                if (throwingObject != null)
                {
                    var currentController = throwingObject.GetComponent<ThrowingObjectController>();
                    // Marks the object as held by this player's net id and keeps its current left
                    // count.
                    currentController.HandleObjectOnHand(new ThrowingObjectInfo
                    {
                        PlayerNetId =
                            this.SyncTransform.MyNetworkIdentity.NetId,
                        LeftUsedCount = currentController.ViewController.LeftCount
                    });
                    // Calls CatchComplete directly, skipping the scale tween that CatchWith would
                    // run.
                    this.CatchComplete(
                        throwingObject.gameObject);
                }
            }
            // After all objects are parented, the stack is renumbered by child index and the state
            // machine enters the catch state.
            ReorderThrowingObject(ThrowingObjectPosition.transform);
            MyStateMachine.ChangeStateOn(HeroEventTrigger.Catch, null, HeroEventTrigger.Unknown);
        }
        else
        {
            // With nothing carried, the synced server state decides whether the hero starts dead
            // or goes through the born transition.
            var currentState = (ServerPlayerState)this.MessageHandler.SyncInfo.CurrentState;
            if (currentState == ServerPlayerState.PlayerDie)
            {
                this.MyStateMachine.ChangeStateOn(HeroEventTrigger.Die, null, HeroEventTrigger.Unknown);
            }
            else
            {
                this.MyStateMachine.ChangeStateOn(HeroEventTrigger.Born, this, HeroEventTrigger.AnimationEnd, 0.5f);
            }
        }

        // Both start at zero, so Update sends nothing until the joystick first moves.
        this._prevDir = this.WheelDir = Vector2.zero;
        this.SpineController.OnFlashEndEvent += this.OnFlashEndEvent;
        // Local-player wiring: chat from game events, handler references for the skill
        // controllers, the battle-canvas event bindings, the radia panel and the task panel.
        if (this.IsPlayer)
        {
            this.Arrow.SetActive(true);
            GlobalEvent.Instance.OnEvent += this.OnGameEvent;
            this._fasterController.HeroMessageHandler = this.MessageHandler;
            this._throwController.HeroMessageHandler = this.MessageHandler;
            this.SyncTransform.ClientControlRotation = this.ClientControlRotation;
            this.StartCoroutine(this.SendStart());
            this._battleCanvasController = GameObject.Find("BattleCanvas").gameObject.GetComponent<BattleCanvasController>();
            this.HeroObject.OnHpChanged += _battleCanvasController.OnHurtEvent;
            this.HeroObject.OnComboChanged += _battleCanvasController.Combo.OnComboChange;
            this.HeroObject.OnOctopusChanged += _battleCanvasController.OnOctopusChanged;
            this.HeroObject.OnLockedSkill += OnLockSkillChanged;
            this.MessageHandler.OnRuneSkillUpdate += this._runeController.OnRuneSkillUpdate;
            this.HeroObject.OnStarNumChanged += _battleCanvasController.OnGainStar;
            this._battleCanvasController.Combo.PlayerObject = this.HeroObject;
            // Invoked by name: first after 1 second, then every 5 seconds, to poll the bigger
            // skill's cooldown.
            this.InvokeRepeating("CheckSkillCDRoutine", 1, 5);
            this.MessageHandler.SendGetLevelUpgrade();
            var radiaController = GameObject.Find("BattleCanvas/RadiaPanel").gameObject.GetComponent<RadiaController>();
            radiaController.CurrentPlayerTransform = this.transform;
            this.TaskPanel.ActivePanel();
        }
        else
        {
            this.Arrow.SetActive(false);
        }

        // Buff add, remove and update notifications are routed to this hero's buff panel.
        // OnDestroy removes the same three handlers.
        BuffManager.OnBuffAdded += this.CanvasController.BuffPanel.AddBuff;
        BuffManager.OnBuffRemoved += this.CanvasController.BuffPanel.RemoveBuff;
        BuffManager.OnBuffUpdated += this.CanvasController.BuffPanel.UpdateBuff;

        this.Bigger.SetActive(false);
        this.HeroObject.OnHpChanged += this.OnHpChanged;
        this.HeroObject.OnCarryCountChanged += this.SpineController.HandleCarryCount;
        this.HeroObject.OnCarryCountChanged += this.MyStateMachine.HandleCarryCountChanged;
        this.HeroObject.OnIceBlockChanged += this.HandleIceBlockChanged;
        // Fills the HeroObject model from the network info and the synced state.
        this.HeroObject.Name = MessageHandler.PlayerNetInfo.Name.FormatName();
        this.HeroObject.BornTime = BattleStatsManager.Instance.GetGameDate();
        this.HeroObject.Location = MessageHandler.PlayerNetInfo.Location;
        this.HeroObject.MaxHp = MessageHandler.SyncInfo.HeartMaxCount;
        this.HeroObject.CurrentHp = MessageHandler.SyncInfo.HeartLeftCount;
        this.HeroObject.MaxCarryCount = MessageHandler.SyncInfo.CarryMaxCount;
        this.HeroObject.CarryCount = MessageHandler.SyncInfo.CarryCount;
        this.HeroObject.ComboMaxTime = MessageHandler.SyncInfo.ComboMaxTime;
        this.HeroObject.MaxExp = MessageHandler.SyncInfo.MaxExp;
        this.HeroObject.CurrentExp = MessageHandler.SyncInfo.CurExp;
        #region Initial Buffs
        Logger.Log("Current Exp " + this.HeroObject.CurrentExp);
        this.HeroObject.Level = MessageHandler.SyncInfo.Level;
        this.HeroObject.StarNum = MessageHandler.SyncInfo.StarNum;
        // Initial buffs are replayed through the live buff handler, so they are built the same
        // way. Any entry with life time 0 or less is treated as a removal.
        foreach (var b in MessageHandler.SyncInfo.BuffObjectList)
        {
            OnRecieveBuffChanged(b.BuffType, b.BuffLifeTime, (float)b.BuffValue, b.HasDuration, b.Id);
        }
        #endregion

        // Rush entry and exit swap the transform sync method (see OnRush).
        this.MyStateMachine.OnRush += this.OnRush;
        this.MyStateMachine.OnRushExit += this.OnRushExit;
        this.MyStateMachine.OnMove += this.OnMove;
    }

    // Update is called once per frame
    public void Update()
    {
        // Only the local player sends joystick changes or rotates itself on the client.
        if (IsPlayer)
        {

            // Vector2.Angle is in degrees, so the joystick direction is sent when it starts, stops,
            // or turns by more than JoystickMoveAngleThreshold degrees.
            var angleDiff = Vector2.Angle(WheelDir, this._prevDir);
            // Vector2.Angle returns 0 when either vector is zero, so the explicit zero checks
            // catch starts and stops. For example, (1,0) to (2,0) gives angle 0 with both
            // non-zero, so nothing is sent. (1,0) to (0,1) gives 90, which is sent.
            if (this._prevDir != this.WheelDir && (angleDiff > this.JoystickMoveAngleThreshold || this._prevDir == Vector2.zero || this.WheelDir == Vector2.zero))
            {
                this._prevDir = this.WheelDir;
                this.MessageHandler.WheelDir = this.WheelDir;
                this.MessageHandler.SendDirJoystickChange(this.WheelDir);
            }

            if (ClientControlRotation && this.WheelDir != Vector2.zero)
            {
                // Angle from up to the joystick direction. For WheelDir (1,0) the rotation is −90
                // degrees, reported as z = 270.
                var angle = Quaternion.FromToRotation(Vector3.up, this.WheelDir).eulerAngles.z;
                // SmoothDampAngle takes the short way across the 0/360 wrap, for example turning
                // from 350 to 10 through 0.
                var currentAngle = Mathf.SmoothDampAngle(
                    this.transform.eulerAngles.z,
                    angle,
                    ref this._angularVelocity,
                    Time.deltaTime * this.RotationInterpolateFactor);
                this.transform.rotation = Quaternion.AngleAxis(currentAngle, Vector3.forward);
            }
        }
    }

    private void OnDestroy()
    {
        // Handlers are removed after base.OnDestroy. The IsPlayer block mirrors the battle-canvas
        // subscriptions made only for the local player in Start.
        base.OnDestroy();
        this.MessageHandler.OnDie -= this.OnDie;
        this.MessageHandler.OnBorn -= this.OnBorn;
        this.MessageHandler.OnNeedAI -= OnNeedAI;
        this.MessageHandler.OnBuffChanged -= this.OnRecieveBuffChanged;
        this.MessageHandler.OnSkillUsed -= this.OnRecieveSkill;
        this.MessageHandler.OnDie -= NotifyController.OnPlayerDie;
        this.MessageHandler.OnScoreUpdate -= OnScoreUpdate;
        this.HeroObject.OnSpeedUpUpdated -= OnSpeedUpUpdated;
        this.HeroObject.OnWeightUpdated -= OnWeightUpdated;
        this.HeroObject.OnInvisibleChanged -= OnInvisibleUpdated;
        this.HeroObject.OnCrossingChanged -= OnCrossingUpdated;
        this.HeroObject.OnCarryCountChanged -= this.SpineController.HandleCarryCount;
        this.HeroObject.OnCarryCountChanged -= this.MyStateMachine.HandleCarryCountChanged;
        this.SpineController.OnFlashEndEvent -= this.OnFlashEndEvent;
        GlobalEvent.Instance.OnEvent -= this.OnGameEvent;

        if (this.IsPlayer)
        {
            this.HeroObject.OnHpChanged -= this._battleCanvasController.OnHurtEvent;
            this.HeroObject.OnComboChanged -= this._battleCanvasController.Combo.OnComboChange;
            this.HeroObject.OnLockedSkill -= OnLockSkillChanged;
            this.MessageHandler.OnRuneSkillUpdate -= this._runeController.OnRuneSkillUpdate;
            this.HeroObject.OnStarNumChanged -= this._battleCanvasController.OnGainStar;
        }

        BuffManager.OnBuffAdded -= this.CanvasController.BuffPanel.AddBuff;
        BuffManager.OnBuffRemoved -= this.CanvasController.BuffPanel.RemoveBuff;
        BuffManager.OnBuffUpdated -= this.CanvasController.BuffPanel.UpdateBuff;

        this.HeroObject.OnHpChanged -= this.OnHpChanged;
        this.MyStateMachine.OnRush -= this.OnRush;
        this.MyStateMachine.OnMove -= this.OnMove;
        // Tells HeroManager that this hero's network identity is gone.
        HeroManager.Instance.OnRemoveHero(this.MessageHandler.MyNetworkIdentity);

        // Stops any iTween still running on the hero object itself.
        iTween.Stop(this.gameObject);
    }

    /// <summary>
    /// Waits one second after Start, then announces BattleStart and BattlePlayerLoaded with this
    /// hero as sender.
    /// </summary>
    private IEnumerator SendStart()
    {
        yield return new WaitForSeconds(1f);
        GlobalEvent.Instance.SendEvent("BattleStart", this);
        GlobalEvent.Instance.SendEvent("BattlePlayerLoaded", this, null);
    }

    #endregion

    #region Network Methods

    private void ShowDeadPosition(object obj)
    {
        // Before the battle has started, no death UI or respawn schedule is shown.
        if (!BattleStatsManager.Instance.BattleStarted)
        {
            return;
        }

        DeadUIContext dc = new DeadUIContext();
        dc.Message = obj as PlayerRespawnRsp;
        // The stored death object is read as a PlayerRespawnRsp, and its respawn position is kept
        // for MoveToDeadPosition.
        this._respawnPosition = dc.Message.RespawnPosition.Convert().Value;
        dc.MessageHandler = this.MessageHandler;
        DeadUIManager.Instance.ShowUI(dc);
        // The first respawn check runs one second after the server's respawn time. For example,
        // RespawnTime 5 gives a check at 6 seconds.
        this.Invoke("StartCheckRespawn", dc.Message.RespawnTime + 1);

        // The camera and hero jump to the respawn point two seconds after death, giving the death
        // effects time to show.
        this.Invoke("MoveToDeadPosition", 2);
    }

    /// <summary>
    /// Replaces all camera targets with a new empty object at the respawn position, then moves the
    /// hero there.
    /// </summary>
    private void MoveToDeadPosition()
    {
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets(0);
        var dummy = new GameObject();
        dummy.transform.position = this._respawnPosition;
        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.AddCameraTarget(dummy.transform, 1f, 1f, 0f, new Vector2());
        this.transform.position = this._respawnPosition;
    }

    private void OnGameEvent(string eventId, object sender, GlobalEventArgs args)
    {
        // Only events whose sender is this controller turn into chat.
        if (sender.Equals(this))
        {
            Logger.LogFormat("I want to chat: {0}", eventId);

            var chatString = PlayerChatSetting.Instance.GetChatMessageFor(eventId, sender, args);

            // A chat is dropped if no text is configured for it, or if the same event id repeats
            // within ChatInterval. For example, "A" sent at 10.0 blocks another "A" until 11.0,
            // but "B" at 10.2 is sent.
            if (string.IsNullOrEmpty(chatString) || (this._nextChatTime > Time.time && this._lastEventId == eventId))
            {
                return;
            }

            this._nextChatTime = Time.time + ChatInterval;
            this.MessageHandler.SendChat(chatString);

            this._lastEventId = eventId;
        }
    }

    /// <summary>
    /// Retries respawn once per second until the hero is alive again or StopRespawn was called.
    /// DoBorn cancels any pending retry.
    /// </summary>
    private void StartCheckRespawn()
    {
        if (this.HasState(PlayerState.PlayerALive))
        {
            Logger.LogFormat("player already respawned, no need to send again");
            return;
        }

        if (this.IsStopRespawn)
        {
            return;
        }

        Logger.LogWarningFormat("check respawn again, not respawn yet");
        this.MessageHandler.SendRespawnImmediately();
        this.Invoke("StartCheckRespawn", 1f);
    }

    #endregion

    /// <summary>
    ///     玩家出生或死亡时调用
    /// </summary>
    private void ResetPlayerStatus()
    {
        // Refills hp to MaxHp and empties the carried count. OnBornAction calls it.
        this.HeroObject.CurrentHp = this.HeroObject.MaxHp;
        this.HeroObject.CarryCount = 0;
    }

    private string ToSomeTime(DateTime time)
    {
        return time.ToString("MMM dd, yyyy");
    }

    /// <summary>
    /// Pushes the lock state to the faster, throw, bigger and rune skill controllers.
    /// </summary>
    private void OnLockSkillChanged(bool isOn)
    {
        this._fasterController.OnLockSkill(isOn);
        this._throwController.OnLockSkill(isOn);
        this._biggerController.OnLockSkill(isOn);
        this._runeController.OnLockSkill(isOn);
    }

    /// <summary>
    /// Only reaching rank 1 raises an event; other ranks are ignored.
    /// </summary>
    private void OnRankChanged(int newRank)
    {
        if (newRank == 1)
        {
            GlobalEvent.Instance.SendEvent("PlayerBecomeNo1", this);
        }
    }

    #region AbstractMethod

    public override void PreBornAction()
    {
        // Non-player heroes re-run the range checker before each birth.
        if (!IsPlayer)
        {
            StartCoroutine(CheckerTask());
        }
    }

    public override void OnBornAction()
    {
        // Protection starts at birth; OnFlashEndEvent turns it off again when the spine flash
        // ends.
        this.IsUnderProtection = true;
        this.ResetPlayerStatus();
    }

    protected override void DoDie(object obj)
    {
        // Local-player only: counts the death, keeps the message for ShowDeadPosition and shakes
        // the camera at level 2.
        if (IsPlayer)
        {
            BattleStatsManager.Instance.DeadCount++;
            deadMessage = obj;
            RangeEventController.Instance.SendShakeEvent(2, transform.position);
        }
        // The alive flag is cleared before PlayerDie is sent, so listeners already see the hero as
        // not alive.
        UnSetState(PlayerState.PlayerALive);
        GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerDie, this);
        // Transform sync is set to high quality and stopped until DoBorn turns it back on.
        this.SyncTransform.Quality = RenderQuality.High;
        this.SyncTransform.StartSync = false;
        this.Bigger.SetActive(false);

        if (this.IsPlayer)
        {
            this.Arrow.SetActive(false);
            // This is to handle lidgren get destroyed message bdfore respawn meesage from hotpot

            this.ShowDeadPosition(this.deadMessage);
        }

        // Every death leaves a grave stone at the hero's position, labelled with the name and, if
        // present, the last chat text on a new line at size 40.
        var stone = Instantiate(_gravePrefab);
        var sprite = stone.Sprite;

        var chat = this.ChatController.Content.text;
        var chatInfo = string.Empty;

        if (!string.IsNullOrEmpty(chat))
        {
            chatInfo = string.Format("\n<size=40>{0}</size>", chat);
        }

        stone.SetChat(HeroObject.Name + chatInfo);
        stone.transform.localPosition = this.transform.position;
        sprite.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
        sprite.transform.localRotation = Quaternion.identity;

        // When DistanceCheck passes, the stone gets a punch and then fades over 0.8 seconds after
        // a 20-second delay, ending in RemoveGraveStone on the stone. Otherwise it is simply
        // destroyed after 20 seconds.
        if (RangeEventController.Instance.DistanceCheck(transform.position, null))
        {
            iTween.PunchScale(
                sprite.gameObject,
                new Vector3(1.5f, 1.5f, 1.0f),
                0.8f);
            iTween.FadeTo(
                sprite.gameObject,
                iTween.Hash(
                    "alpha",
                    0,
                    "delay",
                    20f,
                    "time",
                    0.8f,
                    "oncomplete",
                    "RemoveGraveStone",
                    "oncompletetarget",
                    stone.gameObject,
                    "oncompleteparams",
                    stone.gameObject));
        }
        else
        {
            Destroy(stone.gameObject,20f);
        }

        Logger.Log("On dead show grave");

        RangeEventController.Instance.SendLocalEffectEvent("CollideEffect", this.gameObject, "dead", transform.position, true);

        // Hp is forced to 0 last, after the stone and effects are set up.
        this.HeroObject.CurrentHp = 0;
    }

    protected override void DoDeadAction()
    {
        // Dead heroes keep no buffs.
        BuffManager.CleanAllBuffs();
    }

    protected override void DoBorn(object obj)
    {
        // Restarts the transform sync stopped in DoDie.
        this.SyncTransform.StartSync = true;
        if (this.IsPlayer)
        {
            DeadUIManager.Instance.HideUI();
            // Cancels the pending respawn retry and camera move, because the hero is already back.
            this.CancelInvoke("StartCheckRespawn");
            this.CancelInvoke("MoveToDeadPosition");
            BindCameraTarget(null);
            this.Arrow.SetActive(true);
        }

        // The alive flag is set before buffs are cleared and PlayerRespawn is sent.
        this.SetState(PlayerState.PlayerALive);
        BuffManager.CleanAllBuffs();

        GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerRespawn, this, null);
    }

    /// <summary>
    /// Skill requests are gated locally by CanSpell and only sent to the server. The visible
    /// effects come later in OnRecieveSkill.
    /// </summary>
    protected override void DoFaster()
    {
        if (!this._fasterController.CanSpell())
        {
            return;
        }
        this.MessageHandler.SendSkill(SkillId.SkillFaster);
    }

    protected override void DoBigger()
    {
        if (!this._biggerController.CanSpell())
        {
            return;
        }
        this.MessageHandler.SendSkill(SkillId.SkillBigger);
    }

    /// <summary>
    /// Uses the first entry of the rune list. The gain effect plays locally at once if
    /// RuneIdGainEffectDict has an entry for its skill id.
    /// </summary>
    protected override void DoRuneSkill()
    {
        if (!this._runeController.CanSpell())
        {
            return;
        }

        var curSkillId = this._runeController.RuneList[0];

        this.MessageHandler.SendUseRuneSkill(curSkillId);
        var effName = string.Empty;
        Debug.Log("Do rune skill" + curSkillId);
        if (RuneController.RuneIdGainEffectDict.TryGetValue(SkillItemManager.ToSkillId(curSkillId), out effName))
        {
            Debug.Log("show rune skill" + effName);
            RangeEventController.Instance.SendLocalEffectEvent("RuneEffect", this.gameObject,  effName, transform.position);
        }
    }

    protected override void DoThrow()
    {
        if (!this._throwController.CanSpell())
        {
            return;
        }

        this.MessageHandler.SendSkill(SkillId.SkillThrowing);
    }

    protected override void DoEat()
    {
        if (!this._eatController.CanSpell())
        {
            return;
        }

        Logger.Log("Do Eat");

        this.MessageHandler.SendSkill(SkillId.SkillEating);
    }

    /// <summary>
    /// Value holds the rune's net id, IntValue2 the next skill id and StrValue1 a skin id.
    /// </summary>
    private void OnGainRune(ProtoKeyValue kv)
    {
        var id = kv.Value;
        var nextSkillId = kv.IntValue2;
        var skinId = kv.StrValue1;
        // A skin id means an aura rune: only its effect is shown, and nothing is collected.
        if (!string.IsNullOrEmpty(skinId))
        {
            //光环buff图标
            string effName = null;
            if (RuneController.RuneSkinBuffDic.TryGetValue(skinId,out effName) && effName != null)
            {
                RangeEventController.Instance.SendLocalEffectEvent(
                    "RuneEffect",
                    this.gameObject,
                    effName,
                    this.transform.position);
            }
        }
        else
        {
           
            RuneController exists = null;

            // If the rune object exists locally, it is tagged with this player as owner and
            // prepared for destruction. CollectRune is sent either way, carrying the next skill
            // id.
            if (RuneController.RuneList.TryGetValue((uint)id, out exists))
            {
                exists.OwnerPlayerId = this.SyncTransform.MyNetworkIdentity.NetId;
                exists.PrepareDestroy();
            }
            //效果触发
            var args = new GlobalEventArgs
            {
                Arg0 = nextSkillId
            }; 
            GlobalEvent.Instance.SendEvent("CollectRune", this, args);
        }
    }

    private void OnCollideEvent(ProtoKeyValue kv)
    {
        // A collision without a position is ignored entirely.
        if (kv.Vector2Value == null)
        {
            return;
        }

        Logger.LogFormat("collision state = {0:X}", kv.Value);
        SpecialEffectManager.Instance.PlayCollideEffect(kv.Vector2Value.Convert().Value, this.gameObject);

        // Only the local player's camera shakes, at level 0.
        if (IsPlayer)
        {
            RangeEventController.Instance.SendShakeEvent(0, transform.position);
        }
    }

    private void OnFlashEndEvent()
    {
        this.IsUnderProtection = false;
    }

    /// <summary>
    /// Once AI takes over, this hero stops acting as the local player. Nothing here sets IsPlayer
    /// back to true.
    /// </summary>
    private void OnNeedAI(bool isNeed)
    {
        if (isNeed)
        {
            this.IsPlayer = false;
        }
    }

    private void OnRecieveBuffChanged(BuffType type, float buffLifeTime, float buffValue, bool hasDuration, int id)
    {
        // A life time of 0 or less means the server removed the buff with this id.
        if (buffLifeTime <= 0)
		{
			BuffManager.RemoveBuff(id);
			Logger.LogFormat("server remove buff, id={0}, type={1}", id, type);
			return;
		}

        BaseBuffObject buff = null;
        // The three speed buffs share one class and differ only in the fifth argument: 0 for self
        // speed-up, 1 for speed-up, 2 for speed-down.
        switch (type)
        {
            case BuffType.SelfSpeedUpBuff:
                buff = new SpeedBuffObject(buffLifeTime, buffValue, this.HeroObject, type, 0, id);
                break;
            case BuffType.SpeedUpBuff:
                buff = new SpeedBuffObject(buffLifeTime, buffValue, this.HeroObject, type, 1, id);
                break;
            case BuffType.SpeedDownBuff:
                buff = new SpeedBuffObject(buffLifeTime, buffValue, this.HeroObject, type, 2, id);
                break;
            case BuffType.WeightBuff:
                buff = new WeightBuffObject(buffLifeTime, buffValue, this.HeroObject, id);
                break;
            // These types need no special behaviour and use the plain BaseBuffObject.
            case BuffType.ExpBuff:
            case BuffType.DizzyBuff:
            case BuffType.AttackUpBuff:
            case BuffType.FireBuff:
            case BuffType.AttractBuff:
                buff = new BaseBuffObject(type, buffValue, buffLifeTime, id);
                break;
            case BuffType.DefendOnceBuff:
                buff = new DefendShieldBuffObject(0, buffLifeTime, buffValue, this, id);
                break;
            case BuffType.InvisibleBuff:
                buff = new InvisibleBuffObject(buffLifeTime, buffValue, this.HeroObject, type, 0, id);
				break;
            case BuffType.OptocusBuff:
                buff = new OctopusBuffObject(0, buffLifeTime, buffValue, this.HeroObject, id);
                break;
            case BuffType.FreezBuff:
                buff = new FreezeBuffObject(0, buffLifeTime, buffValue, this.HeroObject, id);
                break;
            case BuffType.CrossingBuff:
                buff = new CrossingBuffObject(buffLifeTime, buffValue, this.HeroObject, BuffType.CrossingBuff, 0, id);
                break;
            case BuffType.LockSkillBuff:
                buff = new LockSkillBuffObject(buffLifeTime, buffValue, this.HeroObject, BuffType.LockSkillBuff, 0, id);
                break;
            case BuffType.ChangeCameraSize:
                buff = new ChangeCameraSizeBuffObject(0, buffLifeTime, buffValue, this, id);
                break;
            default:
                break;
        }

        // Buff types not listed above are logged and dropped.
        if (buff != null)
        {
			Logger.LogFormat("server add buff, id={0}, type={1}", id, type);
            buff.HasDuration = hasDuration;
            BuffManager.AddBuff(buff);
        }
        else
        {
            Logger.LogWarningFormat("buff type not handled, type={0}", type);
        }
    }

    private void OnRecieveSkill(int skillId, bool isSucceed)
    {
        // Statistics for the local player: faster counts as skill 1, bigger as skill 2.
        if (this.IsPlayer)
        {
            switch ((SkillId)skillId)
            {
                case SkillId.SkillFaster:
                    BattleStatsManager.Instance.Skill1Count++;
                    break;
                case SkillId.SkillBigger:
                    BattleStatsManager.Instance.Skill2Count++;
                    break;
                case SkillId.SkillThrowing:
                    break;
            }
        }

        switch ((SkillId)skillId)
        {
            case SkillId.SkillFaster:
                // A confirmed faster skill enters Rush and passes HeroEventTrigger.Move with 0.3
                // to the state machine.
                MyStateMachine.ChangeStateOn(HeroEventTrigger.Rush, this, HeroEventTrigger.Move, 0.3f);
                break;
            case SkillId.SkillBigger:

                // Bigger plays a global "gift" collide effect, a level-4 shake and the
                // PlayerUseSkillBigger event.
                RangeEventController.Instance.SendGlobalEffectEvent(
                    "CollideEffect",
                    transform.position,
                    "gift",
                    transform.position);

                RangeEventController.Instance.SendShakeEvent(4, transform.position);
                GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerUseSkillBigger, this, null);
                break;
            case SkillId.SkillThrowing:
                GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerUseSkillThrow, this, null);
                break;
            case SkillId.SkillEating:
                Logger.Log("Eating " + isSucceed);
                break;
        }
    }

    /// <summary>
    /// While the bigger skill cannot be cast, asks the server for skill info with id 2 on each
    /// 5-second tick.
    /// </summary>
    private void CheckSkillCDRoutine()
    {
        if (!this._biggerController.CanSpell())
        {
            this.MessageHandler.SendGetSkillInfo(2);
        }
    }

    /// <summary>
    /// Routes server skill status to the matching controller; eating status is ignored.
    /// </summary>
    private void OnSkillInfoChanged(SkillInfoMsg skillInfo)
    {
        switch ((SkillId)skillInfo.SkillId)
        {
            case SkillId.SkillFaster:
                this._fasterController.OnStatusChanged(skillInfo);
                break;
            case SkillId.SkillBigger:
                this._biggerController.OnStatusChanged(skillInfo);
                break;
            case SkillId.SkillThrowing:
                this._throwController.OnStatusChanged(skillInfo);
                break;
            case SkillId.SkillEating:
                break;
        }
    }

    /// <summary>
    /// Shows the chat text above this hero.
    /// </summary>
    private void OnChatMessage(PlayerChatMessage chatMessage)
    {
        this.ChatController.Chat(chatMessage.ChatContent);
    }

    /// <summary>
    /// Dispatches on the custom key. Most keys copy kv.Value straight into HeroObject.
    /// </summary>
    private void OnUpdateKeyValue(ProtoKeyValue kv)
    {
        switch ((CustomKeyType)kv.Key)
        {
            case CustomKeyType.KeyPlayerCollision:
                OnCollideEvent(kv);
                break;
            case CustomKeyType.KeyHpChange:
                Logger.Log("Current hp " + kv.Value);
                this.HeroObject.CurrentHp = kv.Value;
                break;
            case CustomKeyType.KeyMaxHpChange:
                this.HeroObject.MaxHp = kv.Value;
                break;
            case CustomKeyType.KeyCarryCountChange:
                this.HeroObject.CarryCount = kv.Value;
                break;
            case CustomKeyType.KeyMaxCarryCountChange:
                this.HeroObject.MaxCarryCount = kv.Value;
                break;
            case CustomKeyType.KeyGainRune:
                this.OnGainRune(kv);
                break;
            case CustomKeyType.KeyComboChange:
                this.HeroObject.ComboCount = kv.Value;
                break;
            case CustomKeyType.KeyComboCDChange:
                // The combo time arrives in milliseconds. For example, 2500 becomes 2.5 seconds.
                this.HeroObject.LeftComboTime = kv.Value * 1.0f / 1000;
                break;
            case CustomKeyType.KeyShieldChange:
                // Any non-zero value turns the shield on.
                this.IsUnderProtection = kv.Value != 0 ? true : false;
                break;
            case CustomKeyType.KeyMaxExpChange:
                this.HeroObject.MaxExp = kv.Value;
                break;
            case CustomKeyType.KeyExpChange:
                this.HeroObject.CurrentExp = kv.Value;
                break;
            case CustomKeyType.KeyStarNumChange:
                this.HeroObject.StarNum = kv.Value;
                break;
            case CustomKeyType.KeyPlayerFallInTrap:
                // Value 1 means falling: the fall state starts and the hero slides by the given
                // offset over one second. Any other value sends it through Born.
                if (kv.Value == 1)
                {
                    this.MyStateMachine.ChangeStateOn(HeroEventTrigger.Fall, null, HeroEventTrigger.Unknown);
                    var offset = kv.Vector2Value.Convert();

                    iTween.MoveBy(gameObject, offset.Value, 1f);
                }
                else
                {
                    this.MyStateMachine.ChangeStateOn(HeroEventTrigger.Born, null, HeroEventTrigger.Unknown);
                }
                break;
            case CustomKeyType.KeyMakeDamage:
                GlobalEvent.Instance.SendEvent("MakeDamage",this,new GlobalEventArgs {Arg0 = kv.Value});
                break;
            case CustomKeyType.KeyPaperFlight:
                // −1 means the hero left the paper flight. Otherwise Value is the net id of the
                // flight object.
                if (kv.Value == -1)
                {
                    Logger.Log("Paperflight drop");
                    if (IsPlayer)
                    {
                        Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.RemoveAllCameraTargets(0);
                    }

                    // The local camera has no target for half a second; then it is rebound to the
                    // hero, and the hero becomes visible again.
                    StartCoroutine(StartTimerTask(0.5f, () =>
                    {
                        if (IsPlayer)
                        {
                            BindCameraTarget(transform);
                        }
                        this.HeroObject.Invisible = false;
                        IsHide = false;
                    }));
                }
                else
                {
                    // While flying, the local camera follows the flight object if it exists, and
                    // the hero is marked invisible and hidden.
                    var paperId = kv.Value;
                    var paperObj = NetworkManager.Instance.Client.GetNetworkObject((uint)paperId);
                    Logger.Log("Paperflight fly : " + paperId +  (paperObj == null ? "null" : "not null"));
                    if (IsPlayer && paperObj != null)
                    {
                        BindCameraTarget(paperObj.transform);
                    }
                    this.HeroObject.Invisible = true;
                    IsHide = true;
                }

                break;
            case CustomKeyType.KeyTransportStart:
                Logger.LogFormat("player start to transport");
                break;
        }
    }

    /// <summary>
    /// Waits the given seconds, then runs the callback on the main thread through the coroutine.
    /// </summary>
    private IEnumerator StartTimerTask(float time, Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    public void StopRespawn()
    {
        this.IsStopRespawn = true;
    }

    /// <summary>
    /// Only score updates caused by a kill raise PlayerKilling.
    /// </summary>
    private void OnScoreUpdate(UpdateScoreRsp msg)
    {
        if (msg.Reason == UpdateScoreRsp.ScoreReason.ScoreKilling)
        {
            GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerKilling, this, null);
        }
    }

  

    private void OnChooseUpgrade(int id)
    {
        Logger.Log("OnChooseUpgrade");
        this.MessageHandler.SendChooseUpgrade(id);
    }

    /// <summary>
    /// While frozen, an ice effect with the given time covers Sprite and the spine animation is
    /// paused.
    /// </summary>
    private void HandleIceBlockChanged(bool isOn, float time)
    {
        if (isOn)
        {
            this._freezeBuffObject = SpecialEffectManager.Instance.PlayEffectOn(
                "Buffs/HeroSpecialEffect",
                this.Sprite,
                "Ice",
                time);
            this.SpineController.Pause();
        }
        else
        {
            this.SpineController.Resume();
            // The effect is returned to the manager only if it is still marked as used.
            if (this._freezeBuffObject.IsUsed)
            {
                SpecialEffectManager.Instance.ReturnEffectObject(this._freezeBuffObject);
                this._freezeBuffObject = null;
            }
        }
    }

    private void OnSpeedUpUpdated(float spdFactor)
    {
    }

    /// <summary>
    /// The local player sees itself at half opacity while invisible. Other heroes are fully hidden
    /// through IsHide.
    /// </summary>
    private void OnInvisibleUpdated(bool isInvisible)
    {
            if (IsPlayer)
            {
				if (isInvisible)
				{
					if (SpineController != null)
					{
						this.SpineController.ChangeOpacity(0.5f);
					}
				}
				else
                {
                    if (SpineController != null)
                    {
                        this.SpineController.ChangeOpacity(1f);
                    }
                }
            }
            else if (isInvisible)
            {
                this.IsHide = true;
            }
            else
            {
                this.IsHide = false;
            }
    }

    /// <summary>
    /// Crossing changes opacity only while the hero is not hidden, so it does not override
    /// invisibility.
    /// </summary>
    private void OnCrossingUpdated(bool isCrossing)
    {
		if (!IsHide)
        {
            if (!isCrossing)
            {
                this.SpineController.ChangeOpacity(1f);
            }
            else
            {
                this.SpineController.ChangeOpacity(0.5f);
            }
        }
    }

    public void OnWeightUpdated(float wFactor)
    {
        // Clamps the weight factor to the model's scale range. For example, a factor of 1.5 inside
        // the range scales the hero by 1.5 on every axis.
        var bScaler = Mathf.Clamp(wFactor, HeroObject.MinScaler, HeroObject.MaxScaler);
        var scaler = new Vector3(bScaler, bScaler, bScaler);
        this.gameObject.transform.localScale = scaler;
        this.Bigger.transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
        this.Arrow.transform.localScale = new Vector3(2.1f, 2.0f, 1.0f);
        // The inverse scale keeps carried objects at their own size. For example, bScaler 1.5
        // gives 0.667, and 1.5 × 0.667 ≈ 1.
        this.ThrowingObjectPosition.localScale = new Vector3(1.0f / bScaler, 1.0f / bScaler, 1.0f / bScaler);
        // Read before the state changes, so the camera code below can tell whether the hero was
        // already bigger.
        var wasBigger = HasState(PlayerState.PlayerBigger);
        if (bScaler > 1)
        {
            this.Bigger.SetActive(true);
            SetState(PlayerState.PlayerBigger);
        }
        else
        {
            this.Bigger.SetActive(false);
            UnSetState(PlayerState.PlayerBigger);
        }

        if (this.IsPlayer)
        {
            // The zoom direction follows the raw wFactor rather than the clamped value. The camera
            // zooms by plus or minus ZoomSizeWhenBigger only when the hero becomes or stops being
            // bigger, so repeated updates on the same side leave it.
            if (wFactor > 1f)
            {
                if (!wasBigger)
                    Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.Zoom(
                        this.ZoomSizeWhenBigger,
                        0.1f,
                        Com.LuisPedroFonseca.ProCamera2D.EaseType.Linear);
            }
            else if (wasBigger)
            {
                Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.Zoom(
                    -this.ZoomSizeWhenBigger,
                    0.05f,
                    Com.LuisPedroFonseca.ProCamera2D.EaseType.Linear);
            }
            // The camera collider grows with the hero. For example, bScaler 1.5 gives 82.5 by
            // 52.5.
            BattleCameraController.Instance.Collider.size = new Vector2(55 * bScaler, 35 * bScaler);
        }
    }

    /// <summary>
    /// During a rush, sync switches to SyncBody without extrapolation. The previous method is saved
    /// for OnRushExit.
    /// </summary>
    private void OnRush()
    {
        this._originalMethod = this.SyncTransform.Method;
        this.SyncTransform.Method = LidgrenTransformSnapShot.SyncMethod.SyncBody;
        this.SyncTransform.NeedExtraploate = false;
    }

    /// <summary>
    /// Restores the saved method and turns extrapolation back on.
    /// </summary>
    private void OnRushExit()
    {
        this.SyncTransform.Method = this._originalMethod;
        this.SyncTransform.NeedExtraploate = true;
    }

    private void OnMove()
    {
    }

    /// <summary>
    /// The local player announces every hp change.
    /// </summary>
    private void OnHpChanged(int currentHp, bool isIncreased)
    {
        if (this.IsPlayer)
        {
            GlobalEvent.Instance.SendEvent("HpChange", this, null);
        }

        if (!isIncreased)
        {
            // A hit that leaves hp above 0 turns protection on. The hurt flash runs for the global
            // invulnerable time, and its end clears protection through OnFlashEndEvent.
            if (currentHp > 0)
            {
                this.IsUnderProtection = true;
            }

            this.SpineController.StartHurtFlash(GameController.GlobalInvulnerableTime);
            if (this.IsPlayer)
            {
                GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerBeHit, this, null);
            }
        }
    }

    #endregion

    /// <summary>
    ///     被其他完成碰触
    /// </summary>
    /// <param name="target">目标投掷物或食物</param>
    public void CatchWith(Transform target)
    {
        // Scale the caught object reaches.
        float zoomIn = 1.1f; // 目标物体的缩放程度
        var controller = target.GetComponent<ThrowingObjectController>();
        // Takes the next stack slot. For example, with 2 objects carried, the new one gets order 2
        // and render order 3, and the count becomes 3.
        controller.ViewController.OrderOnHead = this._carryCount;
        controller.ViewController.SetRenderOrder(1 + this._carryCount++);
        // When DistanceCheck passes, the object tweens to the catch scale in 0.3 seconds with
        // CatchUpdate and CatchComplete callbacks. Otherwise it snaps and completes at once.
        if (RangeEventController.Instance.DistanceCheck(transform.position, null))
        {
            iTween.ScaleTo(target.gameObject, iTween.Hash(
                "scale", new Vector3(zoomIn, zoomIn, zoomIn),
                "time", 0.3f, "easetype", iTween.EaseType.easeInOutSine,
                "oncomplete", "CatchComplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", target.gameObject,
                "onupdate", "CatchUpdate",
                "onupdatetarget", this.gameObject,
                "onupdateparams", target.gameObject));
        }
        else
        {
            target.gameObject.transform.localScale = new Vector3(zoomIn, zoomIn, zoomIn);
            CatchComplete(target.gameObject);
        }
        
        // Starts the catch state, passing HeroEventTrigger.MoveWithThing with 0.3.
        MyStateMachine.ChangeStateOn(HeroEventTrigger.Catch, this, HeroEventTrigger.MoveWithThing, 0.3f);
        
    }

    /// <summary>
    /// Releases one carried object back to the shared parent and restores its scale.
    /// </summary>
    public void ThrowOrDropWith(Transform target)
    {
        // 先停止该物品的智能计时器
        iTween.Stop(target.gameObject);
        // 即时重新设定物品到最先的parent上

        target.SetParent(targetParent);

        //撇下后物品的位置先恢复到自己的中心位置
        target.localPosition = this.ThrowingObjectPosition.transform.position;

        if (RangeEventController.Instance.DistanceCheck(transform.position, null))
        {
            iTween.ScaleTo(target.gameObject, iTween.Hash(
                "scale", Vector3.one,
                "easetype", iTween.EaseType.easeInOutSine,
                "time", 0.2f,
                "oncomplete", "ThrowOrDropComplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", target.gameObject));
        }
        else
        {
            target.gameObject.transform.localScale = Vector3.one;
            ThrowOrDropComplete(target.gameObject);
        }

        // The count drops by one, and the remaining children are renumbered so the stack closes
        // the gap.
        _carryCount--;
        ReorderThrowingObject(ThrowingObjectPosition.transform);
    }
    public void ThrowOrDropComplete(GameObject targetObject)
    {
    }

    /// <summary>
    /// Puts a caught object on the stack under ThrowingObjectPosition.
    /// </summary>
    public void CatchComplete(GameObject targetObject)
    {
        Transform mTran = targetObject.transform;
        var thrController = mTran.GetComponent<ThrowingObjectController>();
        // An object already thrown or landed is not attached, even if its catch tween completes
        // late.
        if (thrController.CurrentState == ThrowingObjectState.OnAirState
            || thrController.CurrentState == ThrowingObjectState.OnLandState)
        {
            return;
        }
        // The first object ever caught, by any hero, sets the static parent that later drops
        // return to.
        if (targetParent == null)
        {
            targetParent = mTran.parent;
        }

        mTran.SetParent(ThrowingObjectPosition);
        var orderOnHead = thrController.ViewController.OrderOnHead;

        // The local stack position comes from the order CatchWith assigned. The move runs in local
        // space over 0.1 seconds.
        var movePos = CalcThrowingPos(thrController, orderOnHead);

        iTween.MoveTo(
            mTran.gameObject,
            iTween.Hash(
                "position",
                movePos,
                "time",
                0.1f,
                "islocal",
                true));
        mTran.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// On each catch-tween update, pulls the object's position and z rotation toward the hand
    /// point.
    /// </summary>
    public void CatchUpdate(GameObject targetObject)
    {
        Vector3 velocity = Vector3.zero;
        float velocity2 = 0;

        targetObject.transform.position = Vector3.SmoothDamp(
            targetObject.transform.position,
            this.ThrowingObjectPosition.transform.position,
            ref velocity,
            2 * Time.deltaTime);

        var angle = Mathf.SmoothDampAngle(
            targetObject.transform.rotation.eulerAngles.z,
            this.ThrowingObjectPosition.transform.rotation.eulerAngles.z,
            ref velocity2,
            2 * Time.deltaTime);
        targetObject.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }

    private void ReorderThrowingObject(Transform parent)
    {
        // Child index becomes order on head, and render order is index + 1. For example, three
        // plain children land at y 0, −0.5 and −1.0.
        for (var i = 0; i < parent.childCount; i++)
        {
            var current = parent.GetChild(i);
            var currentController = current.gameObject.GetComponent<ThrowingObjectController>();
            currentController.ViewController.OrderOnHead = i;
            currentController.ViewController.SetRenderOrder(i+1);

            current.localPosition = CalcThrowingPos(currentController, i);
        }
    }

    private Vector3 CalcThrowingPos(ThrowingObjectController controller,int count)
    {
        float offsetY = 0;

        // Sprite-type objects sit a further 0.8 lower.
        if (controller.ViewController.Type == ThrowingObjectViewType.Sprite)
        {
            offsetY = 0.8f;
        }

        // y = −0.5 × count − offset. For example, a sprite at slot 2 gets −1.0 − 0.8 = −1.8.
        var currentPos = Vector3.zero + new Vector3(0,
            count * -0.5f - offsetY,
                0);
        return currentPos;
    }

    /// <summary>
    /// Logs the hero's name, destroys the given object and always returns true.
    /// </summary>
    public static bool SelfDestroy(uint prefabId, GameObject obj)
    {
        Debug.Log("Destroy player" + obj.GetComponent<HeroNetController>().HeroObject.Name);
        Destroy(obj);
        return true;
    }
}
