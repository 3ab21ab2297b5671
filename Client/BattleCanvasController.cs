/*
 * Drives the battle screen's overlay UI. On Start it registers itself as the static Instance,
 * announces "BattleRoomLoaded" through GlobalEvent, and a moment later opens the current level's
 * window additively. Public handlers called from elsewhere do three jobs: flash the HurtWarning
 * image through iTween value callbacks, attach ink particle effects to the main camera while an
 * octopus buff is on, and fly star icons toward BiggerPanel. HideList collects objects that can be
 * hidden or destroyed together.
 */
#region

using System.Collections.Generic;
using Assets.Code.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

#endregion

public class BattleCanvasController : MonoBehaviour
{
    #region Public Fields

    /// <summary>
    /// Its world position is the destination of each star flown by OnGainStar.
    /// </summary>
    public GameObject BiggerPanel;
    public ComboController Combo;
    /// <summary>
    /// Objects deactivated by Hide and destroyed by DestroyHideList.
    /// </summary>
    public List<GameObject> HideList = new List<GameObject>();
    public Image HurtWarning;
    /// <summary>
    /// Set in Start and cleared in OnDestroy, so it is null before the first Start and after the
    /// canvas is destroyed.
    /// </summary>
    public static BattleCanvasController Instance;
    public GameObject MoveJoystick;
    public Canvas ParentCanvas;
    public Button SettingButton;

    public GameObject ThrowPanel;
    public GameObject UISpecialEffectPanel;

    #endregion

    #region Fields

    /// <summary>
    /// Static, so it is loaded once and shared by every instance; Awake skips the load when it is
    /// already set.
    /// </summary>
    private static GameObject _starPrefab;

    private GameObject _octopusPrefab;

    /// <summary>
    /// Ink effects in creation order; each "off" call in OnOctopusChanged destroys the oldest one,
    /// pairing it with the earliest "on".
    /// </summary>
    private Queue<GameObject> _seQueue = new Queue<GameObject>();

    /// <summary>
    /// Offset in the camera's local space, 15 units along its z axis.
    /// </summary>
    private Vector3 _inkLocalPosition = new Vector3(0f, 0f, 15f);

    private Vector3 _inkLocalScale = Vector3.one * 5f;

    #endregion

    #region Methods

    private void Awake()
    {
        if (_starPrefab == null)
        {
            _starPrefab = Resources.Load<GameObject>("UI/Battle/GainStar");
        }
    }

    private void Start()
    {
        Instance = this;
        GlobalEvent.Instance.SendEvent("BattleRoomLoaded", this, null);
        // Invoke finds the method by its name string, so renaming StartBattle stops the level
        // window from opening without a compile error.
        Invoke("StartBattle", 0.01f);
        SettingButton.onClick.AddListener(OnSettingClicked);
        // Sets the overlay's alpha to 0 so the hurt warning starts invisible.
        UpdateComplete();
        _octopusPrefab = Resources.Load<GameObject>("Prefabs/Particles/InkPaintOnCamera");
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void StartBattle()
    {
        // The level name from GameController is used as the window name and loaded additively over
        // the battle scene.
        WindowManager.Instance.OpenWindow(GameController.Instance.LevelName, null, null, null, LoadSceneMode.Additive);
    }

    private void OnSettingClicked()
    {
        WindowManager.Instance.OpenWindow("SettingsWindow", null, null, null, LoadSceneMode.Additive);
    }

    /// <summary>
    /// iTween's onupdate target, called by name with the interpolated alpha; only alpha changes, so
    /// the image keeps its colour.
    /// </summary>
    private void UpdateValue(float value)
    {
        Color color = HurtWarning.color;
        color.a = value;
        HurtWarning.color = color;
    }

    /// <summary>
    /// Also iTween's oncomplete target, called by name when the two-loop hurt flash ends.
    /// </summary>
    private void UpdateComplete()
    {
        Color color = HurtWarning.color;
        color.a = 0f;
        HurtWarning.color = color;
    }

    #endregion

    #region Public Methods and Operators

    public void Hide()
    {
        foreach (GameObject go in HideList)
        {
            go.SetActive(false);
        }
    }

    public void DestroyHideList()
    {
        // Stops tweens on this canvas object, such as the hurt flash, not tweens on the listed
        // objects.
        iTween.Stop(gameObject);
        foreach (GameObject go in HideList)
        {
            Destroy(go);
        }

        // Clearing the list keeps a later Hide from touching destroyed objects.
        HideList.Clear();
    }

    /// <summary>
    /// On damage, hp 0 clears the overlay, hp above 1 fades alpha 0 to 0.75 and back (pingPong, two
    /// loops, 0.4 s each) then UpdateComplete zeroes it, and hp 1 or below runs a faster 0.5 to 1
    /// pulse with no oncomplete. On healing to above 1 the overlay clears; healing to 1 or below
    /// only stops the tween and leaves alpha where it stopped.
    /// </summary>
    public void OnHurtEvent(int currentHp, bool isIncreased)
    {
        // Stopping first makes a new hit restart the flash instead of running two value tweens on
        // the same object.
        iTween.Stop(gameObject);
        if (!isIncreased)
        {
            if (currentHp == 0)
            {
                UpdateComplete();
            }
            else if (currentHp > 1)
            {
                iTween.ValueTo(
                    gameObject,
                    iTween.Hash(
                        "from", 0f,
                        "to", 0.75f,
                        "time", 0.4f,
                        "easetype", iTween.EaseType.easeInOutSine,
                        "looptype", iTween.LoopType.pingPong,
                        "loopcount", 2,
                        "onupdate", "UpdateValue",
                        "oncomplete", "UpdateComplete"));
            }
            else
            {
                iTween.ValueTo(
                    gameObject,
                    iTween.Hash(
                        "from", 0.5f,
                        "to", 1f,
                        "time", 0.3f,
                        "easetype", iTween.EaseType.easeInOutSine,
                        "looptype", iTween.LoopType.pingPong,
                        "loopcount", -2,
                        "onupdate", "UpdateValue"));
            }
        }
        else if (currentHp > 1)
        {
            UpdateComplete();
        }
    }

    /// <summary>
    /// isOn true adds an ink effect; false removes the oldest one. Each "off" call needs a matching
    /// earlier "on", since Queue.Dequeue on an empty queue throws InvalidOperationException.
    /// </summary>
    public void OnOctopusChanged(bool isOn, float buffTime)
    {
        if (isOn)
        {
            GameObject ink = Instantiate(_octopusPrefab);
            InkPaintParticleController particleController = ink.GetComponent<InkPaintParticleController>();
            // The ink effect's lifetime equals the buff duration.
            particleController.LifeTime = buffTime;
            // As a child of the camera the ink stays fixed on screen; scale and position are set
            // after parenting, so they apply in camera space.
            ink.transform.SetParent(Camera.main.transform);
            ink.transform.localScale = _inkLocalScale;
            ink.transform.localPosition = _inkLocalPosition;
            _seQueue.Enqueue(ink);
        }
        else
        {
            GameObject ink = _seQueue.Dequeue();
            Destroy(ink);
        }
    }

    public void OnLockSkillChanged(bool isOn)
    {
    }

    /// <summary>
    /// Spawns one star at the canvas's local origin and tweens it to BiggerPanel over 2 seconds;
    /// Destroy with the same 2 second delay removes it when the move ends.
    /// </summary>
    public void OnGainStar(int num)
    {
        // Read once, so the star heads to where the panel was at the moment of the call.
        Vector3 targetPosition = BiggerPanel.transform.position;
        GameObject star = Instantiate(_starPrefab);
        star.transform.SetParent(transform);
        star.transform.localPosition = Vector3.zero;
        star.transform.localScale = Vector3.one;
        iTween.MoveTo(star, targetPosition, 2f);
        Destroy(star, 2f);
    }

    #endregion
}
