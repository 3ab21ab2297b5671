/*
 * Base behaviour shared by heroes: it keeps the hero's PlayerState as bit flags and, when IsPlayer
 * is set, routes joystick and skill-button input from the battle canvas. It also wires
 * HeroStateMachine events to the HeroSpineController animations and to its own hooks. Each public
 * action handler plays its sound and then calls a protected virtual DoX method that is empty here,
 * so subclasses supply the behaviour. OnDestroy removes the same state-machine handlers that Start
 * adds.
 */
using System;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.UI;
using Assets.Code.Control;
using Assets.Code.Settings;
using Assets.Code.Utils;

public class HeroBaseController : MonoBehaviour
{
    /// <summary>
    /// Generated on the first read of UID and kept for this component's lifetime.
    /// </summary>
    private string _uid;

    public string UID
    {
        get
        {
            if (_uid == null)
            {
                _uid = Utils.GenerateUID();
            }
            return _uid;
        }
    }

    public string CurrentState;

    /// <summary>
    /// The setter refreshes CurrentState, the text form of the state, only when the value changes;
    /// writing the public _state field directly skips that.
    /// </summary>
    public PlayerState State
    {
        get { return _state;}
            
        set
        {
            if (_state != value)
            {
                CurrentState = string.Format("{0}", value);
            }
            _state = value;
        }
    }

    /// <summary>
    /// SetState adds flags by OR and UnSetState clears them by AND NOT, both through the State
    /// property so CurrentState stays in step.
    /// </summary>
    public void SetState(PlayerState state)
    {
        State |= state;
    }

    public void UnSetState(PlayerState state)
    {
        State &= ~state;
    }

    /// <summary>
    /// True only when every bit of state is set: if _state holds bits 0110, asking for 0010 gives
    /// true and 0011 gives false. Passing 0 always gives true.
    /// </summary>
    public bool HasState(PlayerState state)
    {
        return (_state & state) == state;
    }

    /// <summary>
    /// Stick deflection below this magnitude counts as no movement in OnMoving.
    /// </summary>
    public float MoveDirThreshold = 0.3f;

    public Vector2 WheelDir;
    public Vector2 TargetMoveDir;
    

    public bool IsPlayer = false;

    public PlayerState _state;

    private bool _needChangeWheel;
    public HeroBuffManager BuffManager;
    public HeroObject HeroObject;
    public Com.LuisPedroFonseca.ProCamera2D.ProCamera2D Camera2D;
    public CameraTracker CameraTracker;

    public GameObject Arrow;
    protected HeroSpineController SpineController;
    protected BattleNotifyController NotifyController;

    protected FasterPanelController _fasterController;
    protected FasterPanelController _throwController;
    protected BiggerPanelController _biggerController;
    protected FasterPanelController _eatController;
    protected RuneSkillPanelController _runeController;

    private ETCJoystick _joystick;
   

    /// <summary>
    /// Local offset of the arrow, recorded in Start for the player; OnMoving rotates this fixed
    /// offset rather than the current position, so turns do not build on each other.
    /// </summary>
    private Vector2 _arrowOriginalPosition;
    
    public HeroStateMachine MyStateMachine = new HeroStateMachine();

    public void Awake()
    {
        GameObject battleCanvas = GameObject.Find("BattleCanvas");

        //Init all
        this.HeroObject = GetComponent<HeroObject>();
        
        BuffManager = GetComponent<HeroBuffManager>();

        // If BattleCanvas or NotifyPanel is missing, the exception is logged as a warning and
        // NotifyController stays null.
        try
        {
            NotifyController =  
                battleCanvas.transform.Find("NotifyPanel").gameObject.GetComponent<BattleNotifyController>();
        }
        catch (Exception e)
        {
            Logger.LogWarningFormat( "exception here, {0}",e);
        }
       
    }

    public void Start()
    {

        GameObject battleCanvas = GameObject.Find("BattleCanvas");
        // Only the player hero binds input, UI panels, camera and arrow. The Throw and Eat panels
        // are optional, while Faster, Bigger and Rune must exist or the lookup throws.
        if (IsPlayer)
        {
            _joystick = battleCanvas.transform.Find("MoveJoystick").gameObject.GetComponent<ETCJoystick>();
        _joystick.onMoveStart.AddListener(()=>{
            OnMoveStart();
        });
        _joystick.onMove.AddListener((Vector2 arg0)=>{
                OnMoving(arg0);
        });
        _joystick.onMoveEnd.AddListener(()=>{OnMoveEnd();});
            //Init UI part
            //Faster
            var trans = battleCanvas.transform.Find("FasterPanel");
            var fasterBtn = trans.Find("Button").gameObject.GetComponent<Button>();
            _fasterController = trans.GetComponent<FasterPanelController>();
            fasterBtn.onClick.AddListener((() =>
            {
                OnFaster();
            }
            ));
            //Throw
            trans = battleCanvas.transform.Find("ThrowPanel");
            if (trans != null)
            {
                var throwBtn = trans.Find("Button").gameObject.GetComponent<Button>();
                _throwController = trans.GetComponent<FasterPanelController>();
                throwBtn.onClick.AddListener((() =>
                    {
                        OnThrow();
                    }
                ));
            }
            //Eat
            trans = battleCanvas.transform.Find("EatPanel");
            if (trans != null)
            {
                var eatBtn = trans.Find("Button").gameObject.GetComponent<Button>();
                _eatController = trans.GetComponent<FasterPanelController>();
                eatBtn.onClick.AddListener((() =>
                    {
                        OnEat();
                    }
                ));
            }
            //Bigger
            trans = battleCanvas.transform.Find("BiggerPanel");
            var biggerBtn = trans.Find("Button").gameObject.GetComponent<Button>();
            _biggerController = trans.GetComponent<BiggerPanelController>();
            biggerBtn.onClick.AddListener((() =>
            {
                OnBigger();
            }
            ));
            //Rune
            trans = battleCanvas.transform.Find("RunePanel");
            var runeBtn = trans.Find("Button").gameObject.GetComponent<Button>();
            _runeController = trans.GetComponent<RuneSkillPanelController>();
            runeBtn.onClick.AddListener((() =>
            {
                OnRuneSkill();
            }
            ));

            // A ProCamera2D on the main camera gets this hero as its only target; otherwise the
            // main camera needs a CameraTracker, which is pointed at this transform.
            Camera2D = Camera.main.GetComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
            if (Camera2D != null)
            {
                BindCameraTarget();
            }
            else
            {
                CameraTracker = Camera.main.GetComponent<CameraTracker>();
                CameraTracker.PlayerTransform = transform;
            }
            _arrowOriginalPosition = Arrow.transform.localPosition;
        }


        // Runs for every hero: the state machine is initialised before its events are bound to the
        // spine animations and to this class's PreBorn, Born and Dead hooks.
        MyStateMachine.Init();
        
        SpineController = transform.Find("Sprite").gameObject.GetComponent<HeroSpineController>();
        SpineController.StateMachine = MyStateMachine;
        MyStateMachine.OnBorn += SpineController.OnBornAction;
        MyStateMachine.OnMove += SpineController.OnMoveAction;
        MyStateMachine.OnRush += SpineController.OnRushAction;
        MyStateMachine.OnMoveWithThing += SpineController.OnMoveWithThingAction;
        MyStateMachine.OnThrow += SpineController.OnThrowAction;
        MyStateMachine.OnCatch += SpineController.OnCatchAction;
        MyStateMachine.OnFall += SpineController.OnFallAction;
        MyStateMachine.OnDie += SpineController.OnDieAction;
        MyStateMachine.OnDead += SpineController.OnDeadAction;
        
        MyStateMachine.OnPreBorn += PreBornAction;
        MyStateMachine.OnBorn += OnBornAction;
        MyStateMachine.OnDead += OnDeadAction;
    }

    public void OnDestroy()
    {
        // RemoveAllListeners clears every listener on these joystick events, not only the ones
        // added here.
        if (IsPlayer && _joystick != null)
        {
            _joystick.onMove.RemoveAllListeners();
            _joystick.onMoveStart.RemoveAllListeners();
            _joystick.onMoveEnd.RemoveAllListeners();
        }
        if (SpineController != null)
        {
            MyStateMachine.OnBorn -= SpineController.OnBornAction;
            MyStateMachine.OnMove -= SpineController.OnMoveAction;
            MyStateMachine.OnRush -= SpineController.OnRushAction;
            MyStateMachine.OnDie -= SpineController.OnDieAction;
            MyStateMachine.OnDead -= SpineController.OnDeadAction;
            MyStateMachine.OnMoveWithThing -= SpineController.OnMoveWithThingAction;
            MyStateMachine.OnThrow -= SpineController.OnThrowAction;
            MyStateMachine.OnCatch -= SpineController.OnCatchAction;
            MyStateMachine.OnFall -= SpineController.OnFallAction;
        }

        MyStateMachine.OnPreBorn -= PreBornAction;
        MyStateMachine.OnBorn -= OnBornAction;
        MyStateMachine.OnDead -= OnDeadAction;
    }

    /// <summary>
    /// Clears all ProCamera2D targets so the camera follows just the given transform, which
    /// defaults to this hero; it goes through ProCamera2D.Instance, not the Camera2D field.
    /// </summary>
    protected void BindCameraTarget(Transform trans = null)
    {
        if (trans == null)
        {
           trans = transform;
        }
        ProCamera2D.Instance.RemoveAllCameraTargets();
        ProCamera2D.Instance.AddCameraTarget(trans);
    }

    #region Act

    public void OnFaster()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect("Faster");
        }
        DoFaster();
    }

    public void OnBigger()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect("Bigger");
        }
        DoBigger();
    }

    public void OnRuneSkill()
    {
        DoRuneSkill();
    }

    public void OnThrow()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect("ThrowSound");
        }
        DoThrow();
    }

    public void OnEat()
    {
        Logger.Log("On Eat");
        DoEat();
    }

    #endregion

    /// <summary>
    /// Plays the drop sound and switches the state machine on Die, then lets the subclass react
    /// through DoDie.
    /// </summary>
    public void OnDie(object obj)
    {
        
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlayEffect(("Drop"));
        }
        

        MyStateMachine.ChangeStateOn(HeroEventTrigger.Die);
        
       DoDie(obj);
    }

    public void OnDeadAction()
    {
        
        DoDeadAction();
    }

    public virtual void PreBornAction()
    {
        
    }

    public virtual void OnBornAction()
    {
        
    }

    /// <summary>
    /// Moves the state machine on Born, passing AnimationEnd and 0.5 as extra arguments, makes the
    /// spine renderer visible again, then calls DoBorn.
    /// </summary>
    public void OnBorn(object obj)
    {
        MyStateMachine.ChangeStateOn(HeroEventTrigger.Born,this, HeroEventTrigger.AnimationEnd, 0.5f);
        SpineController.AnimationRender.enabled = true;
        
        DoBorn(obj);
        
    }
    /// <summary>
    /// Empty hooks for subclasses; the matching On handlers above call them after any sound.
    /// </summary>
    protected virtual void DoFaster()
    {
        
    }

    protected virtual void DoBigger()
    {
        
    }

    protected virtual void DoRuneSkill()
    {
        
    }

    protected virtual void DoThrow()
    {
        
    }

    protected virtual void DoEat()
    {
        
    }

    protected virtual void DoDeadAction()
    {
        
    }

    protected virtual void DoDie(object obj)
    {
        
    }

    protected virtual void DoBorn(object obj)
    {
        
    }

    #region Action
    private void OnMoveStart()
    {
        
    }
    
    private void OnMoving(Vector2 dir)
    {
        // Small deflections zero WheelDir: (0.2, 0.1) has magnitude about 0.22, below 0.3. The
        // arrow below still turns for any non-zero input.
        WheelDir = dir.magnitude < MoveDirThreshold ? Vector2.zero : dir;

        if (dir != Vector2.zero)
        {
            // FromToRotation maps up onto the stick direction. For (1, 0) it turns -90 degrees
            // about z, which takes an offset of (0, 1) to (1, 0), so the arrow sits on the side
            // the stick points.
            Quaternion rotate = Quaternion.FromToRotation(Vector3.up, dir);
            Vector3 resultV = rotate * _arrowOriginalPosition;

            Arrow.transform.rotation = rotate;
            Arrow.transform.localPosition = resultV;
        }
    }

    /// <summary>
    /// Releasing the stick zeroes the movement input; the arrow keeps its last direction.
    /// </summary>
    private void OnMoveEnd()
    {
        WheelDir = Vector2.zero;
    }

    #endregion

    
    
}
