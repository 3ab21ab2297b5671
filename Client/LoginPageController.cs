/*
 * Drives the login screen. Start resolves UI references, falling back to fixed child paths when
 * the inspector leaves them empty. It then wires the button handlers, builds the server dropdown
 * from one random server per non-empty group, and restores the saved server choice. Each dropdown
 * option index equals that server's Id and its key in _serverList, which lets OnServerChanged and
 * OnServerStateChanged map indices back to servers. DelayTask, ChangeCharactor and
 * OnGotoConfigWindow close the login window, save settings and set nextWindow; MoveToNextWindow
 * later reads nextWindow to decide what to open.
 */
using System;
using System.Collections.Generic;
using ProjectMeltaLin.Code.Core;
using UnityEngine;
using Assets.Code.Views.Common;
using Assets.Code.Control;
using Assets.Code.Core;
using Assets.Code.Settings;
using UnityEngine.UI;
using Assets.Code.Views;
using Assets.Code.Views.Guide;
using SmartLocalization;
using Assets.Code.Models;
using Assets.Code.Models.Task;
using UnityEngine.Analytics;
using Assets.Code.Views.FloatingWindow;
using Assets.Code.Utils;
using Assets.Code.Core.Window;
using UnityEngine.SceneManagement;

public class LoginPageController : MonoBehaviour
{
    public StartGameButton LoginButton;
    public Button ChangeCharactorButton;
    public Button ShareButton;
    public Dropdown ServerDropDown;
    public InputField NameText;
    public UIAvatarController AvatarController;
    public UIAvatarDetailController AvatarDetailController;
    public FreeGiftPanel FreeGiftPanelController;

    public Button RandomNameButton;
    public Button SettingButton;
    public Button HelpButton;
    public Button FacebookButton;
    public Button DailyTaskButton;

    /// <summary>
    /// NonSerialized keeps this out of Unity serialization, so scene data cannot override it and it
    /// holds the initializer value unless code changes it.
    /// </summary>
    [System.NonSerialized]
    public string SceneNameAfterLogin = "BattleNet";
    public int FrameRate = 60;

    /// <summary>
    /// Keyed by server Id as a string; because Ids are handed out in option order, the key is also
    /// the dropdown index.
    /// </summary>
    private Dictionary<string, NetworkServer> _serverList = new Dictionary<string, NetworkServer>();

    /// <summary>
    /// Written by DelayTask, ChangeCharactor and OnGotoConfigWindow, and read only by
    /// MoveToNextWindow.
    /// </summary>
    private string nextWindow = string.Empty;

    /// <summary>
    /// Latency colours used by GetLagStr for the dot drawn before each server's lag.
    /// </summary>
    public Color DelayGood;
    public Color DelayNormal;
    public Color DelaySlow;
    public Color DelayFail;

    #region UNITY_CALLBACK

    private void Awake()
    {
        // Done in Awake so the detail controller already has its avatar controller before any
        // Start method runs.
        AvatarDetailController.AvatarController = AvatarController;
    }

    // Use this for initialization
    private void Start()
    {

        Application.targetFrameRate = FrameRate;
        PlayerSettings.Instance.LoadAvatarSettings();

        if (NameText == null)
        {
            // An inspector reference always takes precedence; otherwise the component is looked up
            // by a fixed child path, which must exist under this transform.
            NameText = transform.Find("Panel/LeftPanel/NameInput").gameObject.GetComponent<InputField>();
        }

        if (RandomNameButton == null)
        {
            RandomNameButton = transform.Find("Panel/LeftPanel/NameInput/RenameButton").gameObject.GetComponent<Button>();
        }

        RandomNameButton.onClick.AddListener(() =>
        {
            DoRename();
        });

        if (LoginButton == null)
        {
            LoginButton = transform.Find("Panel/LeftPanel/LoginButton").gameObject.GetComponent<StartGameButton>();
        }

        LoginButton.onClick.AddListener(() =>
       {
           DoLogin();
       });

        //添加选择服务器的下拉菜单
        if (ServerDropDown == null)
        {
            ServerDropDown = transform.Find("Panel/LeftPanel/ServerDropDown").gameObject.GetComponent<Dropdown>();
        }
        // Options set in the editor are cleared so that option indices start at 0 and line up with
        // the Ids assigned below.
        ServerDropDown.ClearOptions();

        var serverList = NetworkManager.Instance.GetNetworkServerList(false);

        int id = 0;

        foreach (var serverGroupPair in serverList)
        {
            var serverGroup = serverGroupPair.Value;
            // Empty groups get no option and no Id, so Ids stay contiguous; with groups A (empty),
            // B and C, B gets Id 0 and C gets Id 1.
            if (serverGroup.Count == 0)
            {
                continue;
            }

            // One server is picked at random from each group on every Start, and the picked server
            // object is given the option index as its Id.
            var server = serverGroup[Utils.Random.Next(serverGroup.Count)];

            server.Id = id++;


            Dropdown.OptionData op = new Dropdown.OptionData();
            string str = server.Group + server.Name + "(" + this.GetLagStr(server.Lag) + "MS)";
            op.text = str;

            _serverList.Add(server.Id.ToString(), server);

            // Latency updates from this server rewrite its option text; OnDestroy removes the
            // handler again.
            server.OnValueUpdate += OnServerStateChanged;
            ServerDropDown.options.Add(op);

        }

        ServerDropDown.onValueChanged.AddListener((v) =>
        {
            OnServerChanged(ServerDropDown, v);
        });

        bool serverFind = false;
        for (int i = 0; i < ServerDropDown.options.Count; i++)
        {
            var option = ServerDropDown.options[i];
            var group = option.text.Split('(')[0];

            NetworkServer server = null;
            if (_serverList.TryGetValue(i.ToString(), out server))
            {
                // The first option whose server group equals the saved ServerId is selected, and
                // the caption is set by hand so it shows the rich-text lag at once.
                if (server.Group == PlayerSettings.Instance.ServerId)
                {
                    ServerDropDown.value = i;
                    ServerDropDown.captionText.text = server.Group + server.Name + "(" + this.GetLagStr(server.Lag) + "MS)";

                    PlayerSettings.Instance.Location = server.Name;
                    NetworkManager.Instance.SetCurrentServer(server);
                    serverFind = true;
                    break;
                }
            }

        }

        // With no saved match, option 0 becomes current, but ServerId itself is not rewritten
        // here.
        if (!serverFind)
        {
            if (ServerDropDown.options.Count > 0)
            {
                ServerDropDown.value = 0;
                var option = ServerDropDown.options[0];

                NetworkServer server = null;
                if (_serverList.TryGetValue((0).ToString(), out server))
                {
                    PlayerSettings.Instance.Location = server.Name;
                    NetworkManager.Instance.SetCurrentServer(server);

                }

                ServerDropDown.captionText.text = option.text;
            }
        }

        if (ChangeCharactorButton == null)
        {
            ChangeCharactorButton = transform.Find("Panel/RightPanel/ChangeCharactor").gameObject.GetComponent<Button>();
        }

        ChangeCharactorButton.onClick.AddListener(() =>
        {
            // Every free-gift task in the TaskGetPrize state has its prize sent.
            var temp = PlayerSettings.Instance.FreeGiftManager.TaskDictionary;
            foreach (var taskIt in temp)
            {
                var task = taskIt.Value;
                if (task.State == Assets.Code.Models.Task.TaskState.TaskGetPrize)
                {
                    task.SendPrize();
                }
            }
        });

        // Empty settings get defaults: the location becomes "Unknown" and the name becomes a
        // generated random name.
        if (PlayerSettings.Instance.Location == string.Empty)
        {
            PlayerSettings.Instance.Location = "Unknown";
        }
        if (PlayerSettings.Instance.Name == string.Empty)
        {
            PlayerSettings.Instance.Name = Utils.GenerateRandomName();
        }

        // The listener is registered before NameText.text is assigned, so the saved name also
        // passes through OnNameChanged and its length limit.
        NameText.onValueChanged.AddListener((arg0) =>
        {
            OnNameChanged(arg0);
        });
        NameText.text = PlayerSettings.Instance.Name;

        if (ShareButton == null)
        {
            ShareButton = transform.Find("Panel/Share").gameObject.GetComponent<Button>();
        }

        ShareButton.onClick.AddListener(() =>
        {
            ShareContentEvent evt = new ShareContentEvent();
            Analytics.CustomEvent(evt.EventName, evt.GetContent());

            var content = LanguageManager.Instance.GetTextValue("LoginShareText");
            var content2 = LanguageManager.Instance.GetTextValue("LoginShareSubject");

            Analytics.CustomEvent(evt.EventName, evt.GetContent());

            // Content2 and Content3 carry the share text and subject through the window context
            // into the open callback.
            FloatingWindowContext context = new FloatingWindowContext();
            context.BackgroundType = FloatingWindowType.Gray;
            context.Content = LanguageManager.Instance.GetTextValue("ShareFloatingTip");
            context.Content2 = content;
            context.Content3 = content2;
            context.FloatingSpeed = 10;
            context.WaitTimeOut = 2;
            // The callback reads the context back from window.RawContext and starts the share
            // coroutine on this MonoBehaviour, so the share stops if this object is destroyed.
            WindowManager.Instance.OpenWindow("QuitFloatingWindow", null,
                (window, obj) =>
                {
                    var floatingWindowContext = window.RawContext as FloatingWindowContext;

                    StartCoroutine(NativeShare.Instance.ShareScreenshotWithImage(floatingWindowContext.Content3, floatingWindowContext.Content2, GameSettings.ServerUrlConfig.ShareURL));

                }, context, LoadSceneMode.Additive);


        });

        if (SettingButton == null)
        {
            SettingButton = transform.Find("Panel/Settings").gameObject.GetComponent<Button>();
        }

        SettingButton.onClick.AddListener(() =>
        {
            OnSettingButtonClicked();
        });

        if (HelpButton == null)
        {
            HelpButton = transform.Find("Panel/Help").gameObject.GetComponent<Button>();
        }

        HelpButton.onClick.AddListener(() =>
        {
            // The help system is marked as guided before the guide window opens.
            SystemStateChecker.Instance.SetSystemGuided(SystemType.HelpSystem);

            OnHelp();
        });

        if (FacebookButton == null)
        {
            FacebookButton = transform.Find("Panel/Facebook").gameObject.GetComponent<Button>();
        }

        FacebookButton.onClick.AddListener(() =>
        {
            OnFacebook();
        });

        if (DailyTaskButton == null)
        {
            DailyTaskButton = transform.Find("Panel/DailyTask").gameObject.GetComponent<Button>();
        }

        DailyTaskButton.onClick.AddListener(() =>
        {
            OnShowDailyTaskWindow();
        });

        int gameFinishCount = PlayerSettings.Instance.GameFinishCount;
        int rateRefuseCount = PlayerSettings.Instance.RateRefuseCount;

        // A RateRefuseCount of -1 means the player accepted and is never asked again. Otherwise
        // the prompt appears once more than 4 games have finished since the last refusal; e.g. a
        // refusal at 10 finished games prompts again at 15.
        if (rateRefuseCount >= 0 && gameFinishCount - rateRefuseCount > 4)
        {
            // The first callback handles the cancel button and stores the current finish count;
            // the second handles OK, stores -1 and opens the rate URL.
            ModalPanel.Instance().Choice(LanguageManager.Instance.GetTextValue("RateTitle"), () =>
                {
                    //reject
                    PlayerSettings.Instance.RateRefuseCount = gameFinishCount;//更新rate refuse count
                    PlayerSettings.Instance.SaveSettings(); //保存一下设置

                    //统计拒绝次数
                    RateEvent evt = new RateEvent();
                    evt.IsRate = false;
                    Analytics.CustomEvent(evt.EventName, evt.GetContent());


                }, () =>
                {
                    //accept
                    PlayerSettings.Instance.RateRefuseCount = -1;//不再显示
                    PlayerSettings.Instance.SaveSettings();//保存一下设置
                    Application.OpenURL(GameSettings.ServerUrlConfig.RateURL);

                    //统计同意次数
                    RateEvent evt = new RateEvent();
                    evt.IsRate = true;
                    Analytics.CustomEvent(evt.EventName, evt.GetContent());
                }, LanguageManager.Instance.GetTextValue("RateCancelButtonText"), LanguageManager.Instance.GetTextValue("RateOKButtonText"), string.Empty);
        }

        if (PlayerSettings.Instance.GuideFinish)
        {
            // Daily-task refresh dates are checked only after the guide is finished.
            PlayerSettings.Instance.CheckRefreshDate(RefreshDateType.DailyTaskDateType);
        }

    }



    private void Update()
    {
        if (PlayerSettings.Instance.GuideFinish)
        {
            // Free-gift timers advance by frame time only once the guide is finished.
            PlayerSettings.Instance.FreeGiftManager.Update(Time.deltaTime);
        }
    }
    #endregion

    #region UI_INTERACT

    private void OnServerChanged(Dropdown dp, int value)
    {
        NetworkServer server = null;
        if (_serverList.TryGetValue(value.ToString(), out server))
        {
            // The chosen group is stored as ServerId, which Start matches against on the next
            // visit.
            PlayerSettings.Instance.ServerId = server.Group;
            NetworkManager.Instance.SetCurrentServer(server);
        }
    }

    private void OnNameChanged(string str, bool needTip = true)
    {
        // Names longer than Utils.NameMaxLength are passed through Utils.FormatName. The warning
        // window appears only when needTip is set and the guide is finished, and DoRename passes
        // false so generated names never warn.
        if (str.Length > Utils.NameMaxLength)
        {
            //需要提示
            if (needTip && PlayerSettings.Instance.GuideFinish)
            {
                FloatingWindowContext context = new FloatingWindowContext();
                context.BackgroundType = FloatingWindowType.Red;
                context.Content = "Cannot input more than " + Utils.NameMaxLength + " charactors";
                context.FloatingSpeed = 10;
                context.WaitTimeOut = 2;
                WindowManager.Instance.OpenWindow("FloatingWindow", null, null, context, LoadSceneMode.Additive);
            }
            str = Utils.FormatName(str);
        }

        // The name is written back to the field and the settings object, but it is persisted only
        // by a later SaveSettings.
        NameText.text = str;
        PlayerSettings.Instance.Name = str;
    }
    private void OnDestroy()
    {
        var serverList = NetworkManager.Instance.GetNetworkServerList(false);

        foreach (var serverGroupPair in serverList)
        {
            foreach (var server in serverGroupPair.Value)
            {
                // Handlers are removed from every server in the list, including servers not picked
                // for the dropdown; removing a handler that was never added has no effect.
                server.OnValueUpdate -= OnServerStateChanged;
            }
        }
    }
    private void OnServerStateChanged(int id)
    {
        // Linear scan by Id; the Id doubles as the option index whose text is rewritten, and the
        // caption changes only if that option is the selected one.
        foreach (var idServerPair in _serverList)
        {
            var server = idServerPair.Value;
            if (server.Id == id)
            {
                var serverStr = server.Group + server.Name + "(" + this.GetLagStr(server.Lag) + "MS)";
                ServerDropDown.options[id].text = serverStr;

                if (ServerDropDown.value == id)
                {
                    ServerDropDown.captionText.text = serverStr;
                }
            }
        }
    }

    public void OnShowDailyTaskWindow()
    {
        // The refresh action is replaced so later daily-task date refreshes rerun
        // OnDailyTaskUpdate, and it is also run once immediately before the window opens.
        PlayerSettings.Instance.AccessDateDict[RefreshDateType.DailyTaskDateType].RefreshAction =
                        new RefreshDateEventHandler(OnDailyTaskUpdate);

        this.OnDailyTaskUpdate(); //手动更新一次游戏
        WindowManager.Instance.OpenWindow("EveryDayTaskWindow", null, null, null, LoadSceneMode.Additive);
    }

    private void DoRename()
    {
        OnNameChanged(Utils.GenerateRandomName(), false);
    }

    private void DoLogin()
    {
        // The battle-room event is sent at once, while closing the window and saving settings wait
        // one second in DelayTask.
        GlobalEvent.Instance.SendEvent("BattleRoomEnter", this, null);
        StartCoroutine(DelayTask(1));
    }

    private System.Collections.IEnumerator DelayTask(float delay)
    {
        yield return new WaitForSeconds(delay);
        WindowManager.Instance.CloseWindow("LoginWindow", null);
        PlayerSettings.Instance.SaveSettings();
        // nextWindow is set only after the close call, and it takes effect only when
        // MoveToNextWindow is called afterwards.
        nextWindow = SceneNameAfterLogin;
    }

    private void ChangeCharactor()
    {
        WindowManager.Instance.CloseWindow("LoginWindow", null);
        PlayerSettings.Instance.SaveSettings();
        nextWindow = "CharactorSelectWindow";
    }

    private void OnSettingButtonClicked()
    {
        WindowManager.Instance.OpenWindow("SettingsWindow", null, null, null, LoadSceneMode.Additive);
    }

    public void OnRankButtonClicked()
    {
        WindowManager.Instance.OpenWindow("RankWindow", null, null, null, LoadSceneMode.Additive);
    }


    private void OnHelp()
    {
        WindowManager.Instance.OpenWindow("GuideWindow", null, null, null, LoadSceneMode.Additive);
    }

    private void OnFacebook()
    {
    }

    #endregion

    #region OTHERS

    public void OnEquipSkill()
    {
        // Same pattern as OnShowDailyTaskWindow: the refresh action is registered, run once, and
        // then the window opens.
        PlayerSettings.Instance.AccessDateDict[RefreshDateType.RandomSkillDateType].RefreshAction =
                  new RefreshDateEventHandler(OnRandomSkillUpdate);

        this.OnRandomSkillUpdate(); //手动更新一次游戏
        WindowManager.Instance.OpenWindow("EquipWindow", null, null, null, LoadSceneMode.Additive);
    }

    private void OnRandomSkillUpdate()
    {
        SystemStateChecker.Instance.CheckSystemState(SystemType.RandomBoxSystem);
    }
    private void OnDailyTaskUpdate()
    {
        SystemStateChecker.Instance.CheckSystemState(SystemType.DailyTaskSystem);
    }

    #endregion


    /// <summary>
    /// 前往配置界面
    /// </summary>
    public void OnGotoConfigWindow()
    {
        WindowManager.Instance.CloseWindow("LoginWindow", null);
        PlayerSettings.Instance.SaveSettings();
        // The id is stored both locally and in WindowManager.NextWindowId, and the else branch of
        // MoveToNextWindow opens the WindowManager value.
        nextWindow = WindowManager.Instance.NextWindowId = "HeroConfigWindow";
    }

    public void MoveToNextWindow()
    {
        // The battle scene opens in Single mode; GuideWindow also opens in Single mode and is told
        // to continue to the battle scene; any other value opens WindowManager.NextWindowId
        // additively.
        if (nextWindow == SceneNameAfterLogin)
        {
            WindowManager.Instance.OpenWindow(SceneNameAfterLogin, null, null, null, LoadSceneMode.Single);
        }
        else if (nextWindow == "GuideWindow")
        {
            //需要切换到战斗场景需要传递一个参数
            GuideWindowContext c = new GuideWindowContext();
            c.NextWindowId = SceneNameAfterLogin;
            WindowManager.Instance.OpenWindow(nextWindow, null, null, c, LoadSceneMode.Single);
        }
        else
        {
            WindowManager.Instance.OpenWindow(WindowManager.Instance.NextWindowId, null, null, null, LoadSceneMode.Additive);
        }
    }

    //取得网络延时的富文本
    public string GetLagStr(int lag)
    {
        // Lag in [0,100) is good, [100,400) normal and 400 or more slow, while negative values
        // keep the fail colour. The number is shown as "-" when it is 999 or more, or negative;
        // e.g. 250 gives the normal colour and "250", and 1200 gives the slow colour and "-".
        Color color = DelayFail;
        if (lag >= 0 && lag < 100)
        {
            color = DelayGood;
        }
        else if (lag >= 100 && lag < 400)
        {
            color = DelayNormal;
        }
        else if (lag >= 400)
        {
            color = DelaySlow;
        }
        string lagstr = lag.ToString();
        if (lag >= 999 || lag < 0)
        {
            lagstr = "-";
        }

        // Channels are scaled to 0-255, truncated and hex-formatted with opaque alpha; e.g. r=1,
        // g=0.5, b=0 gives FF7F00FF.
        return String.Format("<size=35><color=#{0:X2}{1:X2}{2:X2}FF>●</color></size>{3}", (int)(255 * color.r), (int)(255 * color.g), (int)(255 * color.b), lagstr);
    }
}
