/*
 * Sets up logging and the frame rate, and keeps one instance that survives scene loads. Start
 * opens the first window and applies the saved language or a default. Update handles
 * Escape-to-quit and advances the task manager every frame. A second copy destroys itself and
 * resets the kept one, which reopens the first window and resets the network.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using Assets.Code.Control;
using Assets.Code.Core.Window;
using Assets.Code.Settings;

using SmartLocalization;
using Assets.Code.Views.FloatingWindow;

public class GameController : MonoBehaviour
{
    public static string Version = "0.9.0";
    public static string Build = "1705";
    public static System.Random GameRandom = new System.Random();
    public static float GlobalInvulnerableTime = 2.0f;
    public static float GlobalInvulnerableTimeAfterRespawn = 3.0f;

    public static GameController Instance { get; private set; }
    public Logger.LogLevel LogLevel;
    public bool NeedLog = true;
    public int _frameRate = 30;
    public int FrameRate { get { return _frameRate; } }

    public NetworkManager NetwornManager;
    public string StartWindowId = "FirstLoadingWindow";

    public string LevelName = "Level1";

    public static int QuitCounter = 0;

    void Awake()
    {
        Logger.EnableLog = NeedLog;
        Logger.Level = LogLevel;

        Application.targetFrameRate = this.FrameRate;

        // The first controller persists through scene loads; a later one removes itself and calls
        // Reset on the kept instance.
        if (GameController.Instance == null)
        {
            GameController.Instance = this;
            DontDestroyOnLoad(GameController.Instance.gameObject);
        }
        else
        {
            Destroy(this.gameObject);

            Logger.LogWarning("Duplicate creating game controller");

            GameController.Instance.Reset();
        }
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Each Escape press adds one and opens a quit prompt whose callback subtracts one; a
            // second press before that callback runs reaches 2 and quits.
            QuitCounter += 1;
            FloatingWindowContext context = new FloatingWindowContext();
            context.BackgroundType = FloatingWindowType.Gray;
            context.Content = LanguageManager.Instance.GetTextValue("SettingQuitText");
            context.FloatingSpeed = 10;
            context.WaitTimeOut = 2;
            WindowManager.Instance.OpenWindow("QuitFloatingWindow", null, (w, o) =>
            {
                QuitCounter -= 1;
            }, context, LoadSceneMode.Additive);

            if (QuitCounter == 2)
            {
                Application.Quit();
            }
        }

        // The task manager is advanced by the frame's delta time on every frame.
        PlayerSettings.Instance.TaskManager.Update(Time.deltaTime);
    }

    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        WindowManager.Instance.OpenWindow(StartWindowId, null, null, null, LoadSceneMode.Additive);

        // With no saved language, zh-CN is applied and saved, so later launches take the else
        // branch.
        if (PlayerSettings.Instance.LanguageCode == null)
        {
            string langCode = "zh-CN";
            LanguageManager.Instance.ChangeLanguage(langCode);
            PlayerSettings.Instance.LanguageCode = langCode;
        }
        else
        {
            LanguageManager.Instance.ChangeLanguage(PlayerSettings.Instance.LanguageCode);
        }
    }

    /// <summary>
    /// Calls Start again, which opens the first window a second time and reapplies the language
    /// before the network reset.
    /// </summary>
    void Reset()
    {
        Start();

        NetwornManager.ResetNetwork();
    }

    void OnApplicationPause(bool pauseState)
    {
        // Settings are saved only when the app pauses, not when it resumes.
        if (pauseState)
        {
            Logger.LogInfoFormat("game pause, saving...");
            PlayerSettings.Instance.SaveSettings();
        }

    }
}
