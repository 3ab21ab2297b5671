/*
 * Runs a first-play tutorial as an ordered list of guide stages, with a static table giving each
 * stage type a step count and an optional start action. Spawn events for the player, runes,
 * throwing objects and added players create guide tasks that queue in _guideTaskList. Update polls
 * only the head task each frame. When that task finishes, HandleTaskFinish removes it, then a
 * second handler shows hint bubbles and calls FindNextGuide to move to the next stage. The static
 * start actions reach the live controller through Instance. If the saved settings mark the
 * tutorial as finished, the controller removes itself in Start, and the final close-button action
 * saves that flag and destroys the controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Core;
using Assets.Code.Settings;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RookieGuideController : MonoBehaviour
{
    public GameObject TargetPoint;
    public Canvas GuideCanvas;
    public RectTransform Content;
    public Button CloseButton;
    public GameObject MaskPanel;
    public bool NeedGuide;

    public HeroNetController PlayerController;

    /// <summary>
    /// FindNextGuide indexes this list by _currentGuideStage. The star-box and star pair repeats
    /// three times before the question-box, enemy and finish stages.
    /// </summary>
    public List<GuideType> GuideStage = new List<GuideType>()
    {
        GuideType.MoveGuide,
        GuideType.StarBoxGuide,
        GuideType.StarGuide,
        GuideType.StarBoxGuide,
        GuideType.StarGuide,
        GuideType.StarBoxGuide,
        GuideType.StarGuide,
        GuideType.QuestionBoxGuide,
        GuideType.EnemyGuide,
        GuideType.FinishGuide
    };

    public static RookieGuideController Instance;

    private GuideType _currentGuideType;
    private int _currentGuideStage;
    private int _currentGuideStep;

    private List<GuideTask> _guideTaskList = new List<GuideTask>();

    private PlayerIndicator _guideIndicator;

    public UnityAction ButtonCallback;

    private GameObject _moveBubble;
    private GameObject _throwBubble;
    private GameObject _starBubble;

    /// <summary>
    /// With every MaxStep at 1, each FindNextGuide call ends the current type and moves to the next
    /// stage. The start actions are static and go through Instance, so they can only run while
    /// Instance is set.
    /// </summary>
    public static readonly Dictionary<GuideType, GuideProperty> GuideTypeMaxCount = new Dictionary<GuideType, GuideProperty>()
    {
        {GuideType.MoveGuide, new GuideProperty() {MaxStep = 1, StartFunc = null}},
        {GuideType.StarBoxGuide, new GuideProperty() {MaxStep = 1, StartFunc = StartStarBoxGuide}},
        {GuideType.StarGuide, new GuideProperty() {MaxStep = 1, StartFunc = StartStarGuide}},
        {GuideType.QuestionBoxGuide, new GuideProperty() {MaxStep = 1, StartFunc = StartQuestionBoxBornGuide}},
        {GuideType.EnemyGuide, new GuideProperty() {MaxStep = 1, StartFunc = StartEnemyGuide}},
        {GuideType.FinishGuide, new GuideProperty() {MaxStep = 1, StartFunc = StartFinishGuide}},
    };

    // Use this for initialization
    private void Start()
    {
        // A saved finished flag hides the canvas and removes this object before any event
        // subscription is made.
        if (PlayerSettings.Instance.GuideFinish)
        {
            OnCloseGuideCanvas();
            Instance = null;
            DestroyImmediate(gameObject);
            return;
        }

        if (Instance == null)
        {
            Instance = this;
        }

        // The current player gets the first move task straight away. Later tasks use
        // PlayerController for its GameObject and its MessageHandler.
        OnPlayerBorn(HeroManager.Instance.CurrentPlayer as HeroNetController);
        _guideIndicator = PlaneFighter.Code.Controller.UIControllers.RadiaController.Instance.RookieTargetAdded();
        HeroManager.Instance.OnAddPlayer += OnEnemyBorn;
        RuneController.OnCreated += OnRuneCreated;
        ThrowingObjectController.OnCreated += OnThrowingObjectCreated;

        // The first close-button action creates the move bubble under the move joystick the first
        // time it runs, then shows the bubble and the target point. OnStarBoxBorn, OnStarBorn and
        // OnQuestionBoxBorn use _moveBubble without a null check, so they rely on this action
        // having run.
        ButtonCallback = () =>
        {
            if (_moveBubble == null)
            {
                var obj = Resources.Load("UI/Guide/MoveBubble");
                _moveBubble = Instantiate(obj) as GameObject;
                _moveBubble.transform.SetParent(BattleCanvasController.Instance.MoveJoystick.transform);
                _moveBubble.transform.localScale = Vector3.one;
                _moveBubble.transform.localPosition = Vector3.zero;
            }

            _moveBubble.SetActive(true);
            _moveBubble.GetComponent<BubbleController>().UpdateContent("请跟随蓝色箭头，将FoodHero移动到指定位置");
            TargetPoint.SetActive(true);
        };

        TargetPoint.SetActive(false);
        // The delegate is kept in ButtonCallback so StartEnemyGuide can remove this exact listener
        // and put the finishing action in its place.
        Instance.CloseButton.onClick.AddListener(ButtonCallback);
        MaskPanel.SetActive(false);
    }


    private void OnDestroy()
    {
        Instance = null;
        HeroManager.Instance.OnAddPlayer -= OnEnemyBorn;
        RuneController.OnCreated -= OnRuneCreated;
        ThrowingObjectController.OnCreated -= OnThrowingObjectCreated;
    }

    // Update is called once per frame
    void Update()
    {
        CheckTaskList();
    }

    private void ShowIndicator(bool needShow)
    {
        // The world target marker and the radar indicator are shown or hidden together, and
        // NeedGuide mirrors their state.
        TargetPoint.SetActive(needShow);
        if (_guideIndicator != null)
        {
            _guideIndicator.gameObject.SetActive(needShow);
        }
        NeedGuide = needShow;
    }

    public void OnPlayerBorn(HeroNetController controller)
    {
        ShowIndicator(true);
        PlayerController = controller;
        var playerTask = new MoveGuideTask()
        {
            Type = GuideType.MoveGuide,
            TaskContent1 = TargetPoint,
            TaskContent2 = PlayerController.gameObject
        };
        // HandleTaskFinish is added before the follow-up handler, so the task is removed from the
        // queue and the indicator hidden before the follow-up shows bubbles and advances the
        // stage.
        playerTask.OnTaskFinish += HandleTaskFinish;
        playerTask.OnTaskFinish += OnPlayerOnTarget;
        _guideTaskList.Add(playerTask);
    }

    public void OnStarBoxBorn(GameObject box)
    {
        ShowIndicator(true);
        TargetPoint.transform.position = box.transform.position;
        // Unlike the move tasks, this task is given a hero state and the player controller rather
        // than two objects. When it finishes, OnPlayerToThrow shows the throw hint.
        var starBoxTask = new StarBoxGuideTask()
        {
            Type = GuideType.StarBoxGuide,
            TaskContent1 = HeroState.CatchState,
            TaskContent2 = PlayerController
        };
        starBoxTask.OnTaskFinish += HandleTaskFinish;
        starBoxTask.OnTaskFinish += OnPlayerToThrow;
        _guideTaskList.Add(starBoxTask);
        _moveBubble.SetActive(true);
        _moveBubble.GetComponent<BubbleController>().UpdateContent("请跟随蓝色箭头，寻找星星箱子");
    }

    public void OnStarBorn(GameObject star)
    {
        ShowIndicator(true);
        TargetPoint.transform.position = star.transform.position;
        var eatStarTask = new MoveGuideTask()
        {
            Type = GuideType.MoveGuide,
            TaskContent1 = TargetPoint,
            TaskContent2 = PlayerController.gameObject
        };
        eatStarTask.OnTaskFinish += HandleTaskFinish;
        eatStarTask.OnTaskFinish += OnEatStar;
        _guideTaskList.Add(eatStarTask);
        // The throw bubble is created in OnPlayerToThrow, which runs at the end of the star-box
        // stage before any star task.
        _throwBubble.SetActive(false);
        _moveBubble.SetActive(true);
        _moveBubble.GetComponent<BubbleController>().UpdateContent("请跟随蓝色箭头，收集星星");
    }

    /// <summary>
    /// Subscribed to HeroManager.OnAddPlayer. It pans the camera to the new player, pauses the game
    /// and covers the screen with the mask. After 2.5 s OnMoveCameraFinish runs, and further 2.5 s
    /// delays return the camera and then open the guide canvas, 7.5 s after the spawn in all. No
    /// task is queued here, and the stage is closed by the button action that StartEnemyGuide
    /// installs.
    /// </summary>
    public void OnEnemyBorn(uint id, GameObject en)
    {
        ShowIndicator(true);
        TargetPoint.transform.position = en.transform.position;
        StartCoroutine(DelayTask(2.5f, OnMoveCameraFinish));
        ProCamera2D.Instance.RemoveAllCameraTargets();
        ProCamera2D.Instance.AddCameraTarget(en.transform);
        Instance.PlayerController.MessageHandler.PauseGame();
        //遮罩
        MaskPanel.SetActive(true);
    }

    /// <summary>
    /// The callback runs once after the delay. The coroutine belongs to this component, so it stops
    /// if the component's object is destroyed or deactivated first.
    /// </summary>
    private IEnumerator DelayTask(float time, UnityAction callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }

    public void OnQuestionBoxBorn(GameObject box)
    {
        ShowIndicator(true);
        TargetPoint.transform.position = box.transform.position;
        var starBoxTask = new MoveGuideTask()
        {
            Type = GuideType.MoveGuide,
            TaskContent1 = TargetPoint,
            TaskContent2 = PlayerController.gameObject
        };
        starBoxTask.OnTaskFinish += HandleTaskFinish;
        starBoxTask.OnTaskFinish += OnPlayerOnTarget;
        _guideTaskList.Add(starBoxTask);
        _moveBubble.SetActive(true);
        _moveBubble.GetComponent<BubbleController>().UpdateContent("寻找问号箱子，可获得随机道具");

    }

    /// <summary>
    /// Index 0 is removed because CheckTaskList only polls the head task, so the task that just
    /// finished is the head.
    /// </summary>
    private void HandleTaskFinish()
    {
        _guideTaskList.RemoveAt(0);
        ShowIndicator(false);
    }

    private void OnPlayerOnTarget()
    {
        if (_throwBubble != null)
        {
            _throwBubble.SetActive(false);
        }

        if (_moveBubble != null)
        {
            _moveBubble.SetActive(false);
        }
        FindNextGuide();
    }

    private void OnEatStar()
    {
        if (_throwBubble != null)
        {
            _throwBubble.SetActive(false);
        }

        if (_moveBubble != null)
        {
            _moveBubble.SetActive(false);
        }
        // The star bubble is created on first use under the player's star panel at 0.8 scale, and
        // is hidden again 1.5 s after being shown.
        if (_starBubble == null)
        {
            var obj = Resources.Load("UI/Guide/StarBubble");
            _starBubble = Instantiate(obj) as GameObject;
            _starBubble.transform.SetParent(PlayerController.StarPanel.transform);
            _starBubble.transform.localScale = Vector3.one * 0.8f;
            _starBubble.transform.localPosition = Vector3.zero;
        }
        _starBubble.SetActive(true);
        _starBubble.GetComponent<BubbleController>().UpdateContent("收集到的星星数量");
        StartCoroutine(DelayTask(1.5f, () =>
        {
            _starBubble.SetActive(false);
        }));
        FindNextGuide();
    }

    /// <summary>
    /// The hints change first, then after 2.5 s the camera follows the player again, and after
    /// another 2.5 s the guide canvas opens on page 1.
    /// </summary>
    private void OnMoveCameraFinish()
    {
        _throwBubble.SetActive(true);
        _throwBubble.GetComponent<BubbleController>().UpdateContent("请点击投掷技，扔出道具攻击敌人，敌人阵亡也掉落星星哦");
        _moveBubble.SetActive(true);
        _moveBubble.GetComponent<BubbleController>().UpdateContent("控制方向接近并瞄准敌人");
        StartCoroutine(DelayTask(2.5f, () =>
        {
            ProCamera2D.Instance.RemoveAllCameraTargets();
            ProCamera2D.Instance.AddCameraTarget(Instance.PlayerController.transform);
            StartCoroutine(DelayTask(2.5f, () =>
            {
                Instance.UpdateContent(1);
            }));
        }));
    }

    private void OnPlayerToThrow()
    {
        if (_throwBubble == null)
        {
            var obj = Resources.Load("UI/Guide/ThrowBubble");
            _throwBubble = Instantiate(obj) as GameObject;
            _throwBubble.transform.SetParent(BattleCanvasController.Instance.ThrowPanel.transform);
            // The throw bubble is created on first use under the throw panel at 1/1.2 scale, about
            // 0.83.
            _throwBubble.transform.localScale = Vector3.one / 1.2f;
            _throwBubble.transform.localPosition = Vector3.zero;
        }
        _throwBubble.SetActive(true);
        _throwBubble.GetComponent<BubbleController>().UpdateContent("请点击投掷技，扔出箱子获取星星");
        _moveBubble.SetActive(false);
        FindNextGuide();
    }

    private void CheckTaskList()
    {
        // Tasks behind the head wait until it finishes, so queued tasks complete strictly in the
        // order they were added.
        if (_guideTaskList.Count > 0)
        {
            var task = _guideTaskList[0];
            task.CheckTaskStatus();
        }
    }

    #region 引导

    /// <summary>
    /// Adds one step and moves to the next stage once the step count reaches MaxStep. For example,
    /// on stage 0 (MoveGuide) the step goes 0 to 1, and since 1 &lt;= 1 the step resets, the stage
    /// becomes 1 (StarBoxGuide) and StartStarBoxGuide runs.
    /// </summary>
    private void FindNextGuide()
    {
        _currentGuideStep++;
        if (GuideTypeMaxCount[_currentGuideType].MaxStep <= _currentGuideStep)
        {
            _currentGuideStep = 0;
            _currentGuideStage++;
            // FinishGuide is the last entry, so the stage index must not advance past it.
            _currentGuideType = GuideStage[_currentGuideStage];
            Logger.Log("Next Guide " + _currentGuideType);
            if (GuideTypeMaxCount[_currentGuideType].StartFunc != null)
            {
                GuideTypeMaxCount[_currentGuideType].StartFunc();
            }
        }
    }

    private void OnRuneCreated(string skinName, GameObject go)
    {
        // Rune skins "star" and "skillbox" start the star and question-box tasks. Any other skin
        // is ignored.
        if (skinName == "star")
        {
            OnStarBorn(go);
        }
        else if (skinName == "skillbox")
        {
            OnQuestionBoxBorn(go);
        }
    }

    private void OnThrowingObjectCreated(string skinName, GameObject go)
    {
        // Any throwing-object skin whose name contains "gift" starts the star-box task.
        if (skinName.Contains("gift"))
        {
            OnStarBoxBorn(go);
        }
    }

    public void EndGuide()
    {
        // None of the three bubbles is null-checked, so all of them must have been created before
        // this runs.
        _throwBubble.SetActive(false);
        _starBubble.SetActive(false);
        _moveBubble.SetActive(false);
        ShowIndicator(false);
        DestroyImmediate(_throwBubble);
        DestroyImmediate(_starBubble);
        DestroyImmediate(_moveBubble);
        MaskPanel.SetActive(false);
    }

    public static void StartStarBoxGuide()
    {
        // The start actions send their guide type through the player's MessageHandler. Each sends
        // a zero vector except the enemy stage, which sends (20, 20).
        Instance.PlayerController.MessageHandler.SendGuideInfo(GuideType.StarBoxGuide, Vector2.zero);
    }

    public static void StartQuestionBoxBornGuide()
    {
        Instance.PlayerController.MessageHandler.SendGuideInfo(GuideType.QuestionBoxGuide, Vector2.zero);
    }

    public static void StartStarGuide()
    {
    }

    public static void StartEnemyGuide()
    {
        Instance.PlayerController.MessageHandler.SendGuideInfo(GuideType.EnemyGuide, new Vector2(20, 20));
        // The initial close action is removed and replaced, so the next press of the close button
        // ends the tutorial. That press sends FinishGuide, tears down the bubbles, saves
        // GuideFinish so later runs skip the tutorial in Start, resumes the game and destroys this
        // controller.
        Instance.CloseButton.onClick.RemoveListener(Instance.ButtonCallback);
        Instance.ButtonCallback = () =>
        {
            Instance.PlayerController.MessageHandler.SendGuideInfo(GuideType.FinishGuide, Vector2.zero);
            Instance.EndGuide();
            PlayerSettings.Instance.GuideFinish = true;
            PlayerSettings.Instance.SaveSettings();
            Instance.PlayerController.MessageHandler.ResumeGame();
            DestroyImmediate(Instance.gameObject);
            Instance = null;
        };
        Instance.CloseButton.onClick.AddListener(Instance.ButtonCallback);
    }

    public static void StartFinishGuide()
    {
        // Opens the guide canvas on its second page, the one at index 1.
        Instance.UpdateContent(1);
    }
    
    #endregion

    public void OnCloseGuideCanvas()
    {
        GuideCanvas.gameObject.SetActive(false);
    }
    /// <summary>
    /// Content slides 440 units left per index and keeps its y. Index 1 puts x at -440, and index 0
    /// puts it back at 0. The guide canvas is then activated.
    /// </summary>
    public void UpdateContent(int index)
    {
        var vector = Content.anchoredPosition;
        vector.x = -440 * index;
        Content.anchoredPosition = vector;
        Instance.GuideCanvas.gameObject.SetActive(true);
    }
}
