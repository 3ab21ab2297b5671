/*
 * Drives one hero's physics body and its collisions. FixedUpdate turns the steering direction into
 * a force or a direct position step, and counts down dizziness. Weight updates from HeroObject
 * rescale mass and size and swap between the normal and bigger configs, zooming the player's
 * camera on each crossing. A dash zeroes velocity, scales mass, fires an impulse and is undone by
 * a timed Invoke. The collision callback pushes the other hero with a clamped speed and dizzies it
 * when hit during a dash. Only the two configs are written to JSON.
 */
using System;
using System.IO;
using Assets.Code.Control;
using BehaviorDesigner.Runtime;
using Com.LuisPedroFonseca.ProCamera2D;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using UnityEngine;
using Microsoft.Xna.Framework;
using Newtonsoft.Json;
using IAction = System.Action<object, object>;
using GameServer.ServerGameEngine.Network.Client.Utils;
using MeltaLinServer.GameLogic.Controllers;
using Assets.Code.Utils;

/// <summary>
/// Opt-in means only the members marked JsonProperty, NormalConfig and BiggerConfig, end up in
/// SerializeToFile's output.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class HeroController : HeroBaseController
{
    /// <summary>
    /// Result of CheckBump, telling where the contact sits relative to the hero's facing.
    /// </summary>
    public enum BumpType
    {
        Head = 0,
        Side = 1,
        Back = 2,
    };
    public FSBodyComponent Body;

    /// <summary>
    /// The force maker when banming another hero
    /// </summary>
    public GameObject ForcePoint;

    public PlayerControlMode ControlMode;
    public TouchFlag CollisonFlag;
    public ParticleSystem ParticleIndicator;

    /// <summary>
    /// Set by SetDizzy when a dashing hero hits this one; while true, steering is zeroed until the
    /// timer runs out in FixedUpdate.
    /// </summary>
    private bool _isDizzy;
    private float _dizzyTime;

    public float BiggerCameraZoomOut = 1.2f;
    /// <summary>
    /// To control if hero move or not, for test
    /// </summary>
    public bool AIMove = true;

    private ProCamera2DShake _camera2DShake;
    public BehaviorTree BehaviorTreeScript;

    [JsonProperty]
    public PlayerConfig NormalConfig;

    [JsonProperty]
    public PlayerConfig BiggerConfig;

    /// <summary>
    /// Unit steering direction or zero, recomputed each physics step; other heroes also read it in
    /// their collision handler to add intended motion to velocity.
    /// </summary>
    private Vector2 _moveDirection = Vector2.zero;
    /// <summary>
    /// The other hero from the latest hero-to-hero contact; it is credited 100 score when this hero
    /// is destroyed.
    /// </summary>
    private HeroObject _lastHitObject;

    #region Faster

    private bool _isFaster = false;
    public string FilePath = "./PlayerConfig.json";
    /// <summary>
    /// Body mass captured in Start before any weight or dash scaling, used as the base for
    /// OnWeightUpdated.
    /// </summary>
    private float _originMass;
    /// <summary>
    /// Equals 1 outside a dash and the config's FasterMassFactor during one, so a weight change
    /// mid-dash keeps the dash's extra mass.
    /// </summary>
    private float _fasterMassFactor = 1f;
    private PlayerConfig _currentConfig;
    private float _normalCameraSize;

    #endregion

    /// <summary>
    /// Initialize components and node
    /// </summary>
    private void Awake()
    {
        base.Awake();
        BehaviorTreeScript = GetComponent<BehaviorTree>();
        
        // Disable behavior by default
        BehaviorTreeScript.enabled = false;
    }


    /// <summary>
    /// Initialize conponent
    /// </summary>
    private new void Start()
    {
        base.Start();

        MyStateMachine.ChangeStateOn(HeroEventTrigger.Born, null);

        Body = GetComponent<FSBodyComponent>();
        HeroObject.OnSpeedUpUpdated += OnSpeedUpUpdated;
        HeroObject.OnWeightUpdated += OnWeightUpdated;

        _currentConfig = NormalConfig;
        // Lets OnFSCollisionEnter recover the HeroController from a fixture's body.
        Body.PhysicsBody.UserData = this;
        Body.PhysicsBody.OnCollision += OnFSCollisionEnter;
        Body.PhysicsBody.LinearDamping = _currentConfig.LinearDamping;
        Body.PhysicsBody.AngularDamping = _currentConfig.AngularDamping;
        // Read after the config damping is set but before any weight change, so it is the unscaled
        // base mass.
        _originMass = Body.PhysicsBody.Mass;

        if (IsPlayer)
        {
            ParticleIndicator.Play();
            ProCamera2D.Instance.RemoveAllCameraTargets();
            BindCameraTarget(null);
        }
        else
        {
            BehaviorTreeScript.enabled = true;
        }

        _camera2DShake = ProCamera2DShake.Instance;
        _normalCameraSize = Camera.main.orthographicSize;
    }

    #region Control

    /// <summary>
    /// FOR BUMP, DEPRECATED
    /// Current bumping car control
    /// </summary>
    private void BumpingCarControlUpdate()
    {
        if (!IsPlayer && TargetMoveDir != Vector2.zero)
        {
            // Steers left or right while the target is more than 10 degrees off the facing,
            // otherwise straight; a positive angle picks left.
            var angle = Utils.AngleBetweenVector2(transform.up, TargetMoveDir);

            if (Mathf.Abs(angle) > 10f)
            {
                if (angle > 0)
                    WheelDir = Vector2.left;
                else
                    WheelDir = Vector2.right;
            }
            else
            {
                WheelDir = Vector2.up;
            }
        }

        var moveDirection = transform.up;

        if (WheelDir != Vector2.zero)
            moveDirection = Quaternion.Euler(0, 0, Utils.AngleBetweenVector2(Vector2.up, WheelDir.normalized)) * transform.up;

        // The force is applied at ForcePoint rather than the center, so it can also turn the body.
        Body.PhysicsBody.ApplyForce(FSHelper.Vector2ToFVector2(moveDirection * _currentConfig.Force * Body.PhysicsBody.Mass), FSHelper.Vector2ToFVector2(ForcePoint.transform.position));
    }

    /// <summary>
    /// Simple control updating, control, operate object
    /// </summary>
    private void SimpleControlUpdate()
    {
        if (!IsPlayer && TargetMoveDir != Vector2.zero)
        {
            // AI heroes copy their target direction; a player's WheelDir is left as it is.
            WheelDir = TargetMoveDir;
        }

        if (WheelDir != Vector2.zero)
        {
            // Dead zone: a steering vector shorter than 0.2, such as (0.1, 0.1) at about 0.14,
            // gives no movement and keeps the current rotation.
            if (WheelDir.magnitude < 0.2)
            {
                _moveDirection = Vector3.zero;
            }
            else
            {
                _moveDirection = WheelDir.normalized;
                // Heading snaps straight to the steering direction: the z angle of the rotation
                // from up, converted from degrees to the radians Farseer uses.
                Body.PhysicsBody.Rotation = Quaternion.FromToRotation(Vector3.up, _moveDirection).eulerAngles.z * Mathf.Deg2Rad;
            }
        }
        else
        {
            _moveDirection = Vector3.zero;
        }

        // Dash motion comes only from its impulse and a dizzy hero cannot steer, so both cancel
        // steering.
        if (_isFaster || _isDizzy)
        {
            _moveDirection = Vector2.zero;
        }

        if (!AIMove && !IsPlayer)
        {
            _moveDirection = Vector2.zero;
        }

        if (ControlMode == PlayerControlMode.ByForce)
        {
            if (AIMove || IsPlayer)
            {
                Body.PhysicsBody.ApplyForce(FSHelper.Vector2ToFVector2(_moveDirection * _currentConfig.Force * HeroObject.Speed));
            }
        }
        else
        {
            if (AIMove || IsPlayer)
            {
                // Moves the body directly instead of by force; for example ControlledSpeed 5, step
                // 0.02 and Speed 1 move it 0.1 units per step. Waking the body keeps a sleeping
                // body in the simulation after being moved.
                Body.PhysicsBody.Position += FSHelper.Vector2ToFVector2(_currentConfig.ControlledSpeed * Time.fixedDeltaTime * _moveDirection * HeroObject.Speed);
                Body.PhysicsBody.Awake = true;
            }
        }
    }

    #endregion

    private void FixedUpdate()
    {
        SimpleControlUpdate();

        if (_isDizzy)
        {
            // Counted in fixed steps because it runs in FixedUpdate.
            _dizzyTime -= Time.fixedDeltaTime;
            if (_dizzyTime <= 0f)
            {
                _isDizzy = false;
            }
        }
    }

    /// <summary>
    /// Ondestory, when hero destroy...
    /// </summary>
    protected new void OnDestroy()
    {
        base.OnDestroy();
        
        if (_lastHitObject != null)
        {
            _lastHitObject.Score += 100;
        }
    }


    /// <summary>
    /// Calc speed scale
    /// </summary>
    /// <param name="spdFactor"></param>
    void OnSpeedUpUpdated(float spdFactor)
    {
    }

    void OnWeightUpdated(float wFactor)
    {
        // Mass combines base mass, weight factor and any dash factor: base 2 with factor 1.5 gives
        // 3 outside a dash, and 6 during a dash with a factor of 2.
        var newMass = _originMass * wFactor * _fasterMassFactor;
        Body.PhysicsBody.Mass = newMass;

        // Visual size is clamped to HeroObject's scaler range, while mass above uses the unclamped
        // factor.
        var clampW = Mathf.Clamp(wFactor, HeroObject.MinScaler, HeroObject.MaxScaler);
        this.Body.gameObject.transform.localScale = new Vector3(clampW, clampW, clampW);

        if (wFactor > 1f)
        {
            // Zooms out only on the switch into the bigger config, so repeated weight updates
            // while big do not stack zoom.
            if (IsPlayer && _currentConfig != BiggerConfig)
                Camera2D.Zoom(BiggerCameraZoomOut, 0.3f, EaseType.EaseOut);
            ChangeConfig(BiggerConfig);
            Logger.LogFormat("change to bigger config");
        }
        else
        {
            // Zooms back in only when leaving the bigger config.
            if (IsPlayer && _currentConfig == BiggerConfig)
                Camera2D.Zoom(-BiggerCameraZoomOut, 0.3f, EaseType.EaseIn);
            ChangeConfig(NormalConfig);
            Logger.LogFormat("change to normal config");
        }
    }

    /// <summary>
    /// Swaps the active config and applies its damping; force, speed and collision values are read
    /// from _currentConfig where used.
    /// </summary>
    private void ChangeConfig(PlayerConfig newConfig)
    {
        _currentConfig = newConfig;

        Body.PhysicsBody.LinearDamping = _currentConfig.LinearDamping;
        Body.PhysicsBody.AngularDamping = _currentConfig.AngularDamping;
    }

    private void SetDizzy()
    {
        _isDizzy = true;
        // Duration comes from this hero's own current config, since the attacker calls this on the
        // hero it hit.
        _dizzyTime = _currentConfig.DizzyTime;
    }

    #region Override methods

    protected override void DoDie(object obj) { }

    protected override void DoDeadAction()
    {
        Destroy(gameObject);
    }

    protected override void DoFaster()
    {
        // A dash already in progress is not restarted or extended.
        if (_isFaster)
            return;


        Body.PhysicsBody.LinearVelocity = FVector2.Zero;
        _fasterMassFactor = _currentConfig.FasterMassFactor;
        Body.PhysicsBody.Mass *= _fasterMassFactor;
        // The impulse is scaled by the already raised mass, so the velocity gained equals
        // FasterVelocity along the facing whatever the mass.
        Body.PhysicsBody.ApplyLinearImpulse(FSHelper.Vector2ToFVector2(transform.up * _currentConfig.FasterVelocity * Body.PhysicsBody.Mass));
        _isFaster = true;
        Body.PhysicsBody.LinearDamping = _currentConfig.FasterLinearDamping;
        // DoFasterEnd is called by name after FasterTime seconds.
        Invoke("DoFasterEnd", _currentConfig.FasterTime);
    }

    private void DoFasterEnd()
    {
        _isFaster = false;
        // Divides by the factor applied when the dash started.
        Body.PhysicsBody.Mass /= _fasterMassFactor;
        _fasterMassFactor = 1f;
        Body.PhysicsBody.LinearDamping = _currentConfig.LinearDamping;
        // Leftover dash speed is scaled by FasterBrakeDamping as the dash ends.
        Body.PhysicsBody.LinearVelocity *= _currentConfig.FasterBrakeDamping;
    }

    protected override void DoBigger()
    {
        var weightBuff = new WeightBuffObject(10f, 1.5f, HeroObject);
        // The buff is queued with the BuffManager rather than applied here.
        BuffManager.AddBuff(weightBuff);
    }

    #endregion

    /// <summary>
    /// Collding enter
    /// </summary>
    /// <param name="fixtureA"></param>
    /// <param name="fixtureB"></param>
    /// <param name="contact"></param>
    /// <returns></returns>
    private bool OnFSCollisionEnter(Fixture fixtureA, Fixture fixtureB, Contact contact)
    {
        // Only contacts where both bodies carry a HeroController get special handling; returning
        // true lets Farseer keep the contact in every case.
        var heroA = fixtureA.Body.UserData as HeroController;
        var heroB = fixtureB.Body.UserData as HeroController;

        if (heroA == null || heroB == null)
            return true;

        HeroController otherHero = null;
        if (heroA.gameObject.CompareTag("Hero") && heroB.gameObject.CompareTag("Hero"))
        {
            if (heroA == this)
            {
                otherHero = heroB;
            }
            else
            {
                otherHero = heroA;
            }
            // Remembered so OnDestroy can credit this hero with the kill score.
            _lastHitObject = otherHero.HeroObject;

            Logger.LogFormat("collision, a is player={0}, b is player={1}", this.IsPlayer, heroB.IsPlayer);

            FVector2 criticalPointNormal;
            FixedArray2<FVector2> collisionPoints;

            contact.GetWorldManifold(out criticalPointNormal, out collisionPoints);

            // impulse calc
            var impactDirection = heroB.Body.PhysicsBody.Position - collisionPoints[0];
            impactDirection.Normalize();
            var dotOfImpact = Mathf.Sign(Utils.Dot(criticalPointNormal, impactDirection));

            var aVelocity = heroA.Body.PhysicsBody.LinearVelocity + FSHelper.Vector2ToFVector2(_moveDirection * _currentConfig.ControlledSpeed);
            var bVelocity = heroB.Body.PhysicsBody.LinearVelocity + FSHelper.Vector2ToFVector2(heroB._moveDirection * heroB._currentConfig.ControlledSpeed);
            float maxSpeed;
            var upperBound = _currentConfig.UpperBoundCollideSpeed;
            if (!_isFaster)
            {
                // Closing speed from relative motion: a = (4,0) against a still b gives sqrt(16) =
                // 4, while equal velocities give 0. A dash uses the fixed FasterVelocity and its
                // own upper bound instead.
                maxSpeed = (float)Math.Sqrt(Math.Abs(Utils.Dot(aVelocity, (aVelocity - bVelocity))));
            }
            else
            {
                maxSpeed = _currentConfig.FasterVelocity;
                upperBound = _currentConfig.FasterUpperBoundCollideSpeed;
            }

            var impulse = maxSpeed * _currentConfig.CollideImpulseScale;
            var bumpFactor = _currentConfig.BumpFactor;

            // With 60 degrees, a contact within 60 degrees of the facing is Head, within 60
            // degrees of the back is Back, otherwise Side; only Head raises the bump factor.
            var bumpType = CheckBump(ConvertUtils.ConvertVector2(impactDirection), transform.up, 60f);

            if (bumpType == BumpType.Head || bumpType == BumpType.Back)
            {
                Logger.LogFormat("player bump type={2}, is player={0}, id={1}", IsPlayer, gameObject.GetInstanceID(), bumpType);

                if (bumpType == BumpType.Head)
                {
                    bumpFactor *= _currentConfig.HeadBumpFactor;
                }
            }

            var actorMass = heroA.Body.PhysicsBody.Mass;
            // Example: mass 2, impulse 4 × scale 1.5 = 6 and bump factor 1 give 12; over heroB's
            // mass 3 that is 4, clamped into [aSpeed × lower, aSpeed × upper] such as [2, 8], then
            // into [0, upperBound]. A still heroA makes both bounds 0, so no push.
            var collisionMultipler = (actorMass * impulse) * bumpFactor;

            var aSpeed = aVelocity.Length();
            var collisionSpeed = Mathf.Clamp(collisionMultipler / heroB.Body.PhysicsBody.Mass, aSpeed * _currentConfig.LowerBoundCollideSpeedMultipler, aSpeed * _currentConfig.UpperBoundCollideSpeedMultipler);
            collisionSpeed = Mathf.Clamp(collisionSpeed, 0, upperBound);

            if (!heroB._isFaster)
            {
                // Force of speed × mass over one fixed step gives roughly a velocity change of
                // collisionSpeed along the normal; a dashing heroB is not pushed.
                heroB.Body.PhysicsBody.ApplyForce((dotOfImpact * collisionSpeed) * heroB.Body.PhysicsBody.Mass * criticalPointNormal / Time.fixedDeltaTime, collisionPoints[0]);
            }

            if (this._isFaster)
            {
                // A dashing hero is slowed by FasterDamping on impact and stuns the hero it hit.
                heroA.Body.PhysicsBody.LinearVelocity *= _currentConfig.FasterDamping;
                heroB.SetDizzy();
            }
        }

        return true;
    }

    /// <summary>
    /// Calc side bump
    /// </summary>
    /// <param name="collisionPointDir"></param>
    /// <param name="faceDir"></param>
    /// <param name="withinAngle"></param>
    /// <returns></returns>
    public static BumpType CheckBump(Vector2 collisionPointDir, Vector2 faceDir, float withinAngle)
    {
        // Vector2.Angle is unsigned, 0 to 180: 45 gives Head, 150 gives Back since 180 − 150 = 30,
        // and 90 gives Side. Head is checked first, so it wins wherever both tests pass.
        var angle = Vector2.Angle(faceDir, collisionPointDir);
        if (angle < withinAngle)
        {
            return BumpType.Head;
        }

        if (180 - angle < withinAngle)
        {
            return BumpType.Back;
        }

        return BumpType.Side;
    }

    public void SerializeToFile()
    {
        var file = new StreamWriter(FilePath);
        var spriteTransform = transform.Find("Sprite");
        // The radius is refreshed from the collider only when a child named Sprite exists; the
        // bigger config's radius is then 1.5 times the normal one.
        if (spriteTransform != null)
        {
            var circle = GetComponent<SphereCollider>();
            NormalConfig.Radius = circle.radius;
            BiggerConfig.Radius = NormalConfig.Radius * 1.5f;
        }

        // Writes indented JSON of the opt-in members to FilePath, resolved against the working
        // directory when relative.
        var jsonString = JsonConvert.SerializeObject(this, Formatting.Indented);
        file.Write(jsonString);
        file.Close();
    }
}
