/*
 * Tests the client's window manager and several of its windows, driving the engine one frame at a
 * time. They cover context passing and close callbacks, the exit animation and several windows
 * under one id. They also cover the escape quit prompt, the settings, purchase and daily task
 * prize windows. Each test first calls Boot, which resets the shared world and closes the start
 * window, and then opens windows through Open, which runs the two frames a scene load needs.
 * Player settings and the language are process-wide, so a test that changes them restores the
 * defaults or sets the values it depends on.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Core;
using Assets.Code.Core.Window;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using Assets.Code.Views.FloatingWindow;
using Newtonsoft.Json;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    using Task = Assets.Code.Models.Task.Task;
    using TaskState = Assets.Code.Models.Task.TaskState;

    public class WindowTests
    {
        /// <summary>
        /// Scene names with no window content; the test that uses them registers them before
        /// opening them.
        /// </summary>
        private const string Blank = "BlankWindow", OtherBlank = "OtherBlankWindow";

        /// <summary>The program's root object; its start window (data, version check) is closed again.</summary>
        private static void Boot()
        {
            TestWorld.Reset();
            Host.Boot();
            EngineHost.Frame();
            // The first frame lets Host.Boot open its start window; it is closed by id, and the
            // next frame lets that close finish.
            WindowManager.Instance.CloseWindow("FirstLoadingWindow");
            EngineHost.Frame();
        }

        private static Window Open(string id, object context = null, List<object> closed = null, LoadSceneMode mode = LoadSceneMode.Additive)
        {
            Window opened = null;
            // The close callback is attached only when a list is passed, and it records just the
            // result; the opened window reaches the caller through the open callback.
            WindowManager.Instance.OpenWindow(id, w => opened = w, closed == null ? null : (w, r) => closed.Add(r), context, mode);
            // A scene loads in the background for a frame and finishes on the next.
            EngineHost.Frame();
            EngineHost.Frame();
            // Stays null if the open callback has not run within the two frames.
            return opened;
        }

        [Fact]
        public void AWindowReadsItsContextInStartAndItsCallbackGetsTheResultAfterTheExitAnimation()
        {
            Boot();
            var closed = new List<object>();
            var window = Open("FloatingWindow", new FloatingWindowContext { Content = "hello", WaitTimeOut = 60 }, closed);
            Assert.Equal("hello", Object.FindObjectOfType<FloatingWindowController>().ContentText.text);
            // The scene's exit animation holds the unload until the clip's end event.
            var exit = window.Roots[0].gameObject.AddComponent<WindowCloseAnimator>();
            exit.Animator = exit.gameObject.AddComponent<Animator>();
            WindowManager.Instance.CloseWindow("FloatingWindow", WindowCloseResult.Cancel);
            EngineHost.Frame();
            Assert.Empty(closed);
            Assert.True(TestWorld.IsOpen("FloatingWindow"));
            // Calling it twice still gives one entry in the callback list (checked below), so a
            // repeated end event does not report the result twice.
            exit.HandleWindowClose();
            exit.HandleWindowClose();
            EngineHost.Frame();
            Assert.Equal(new object[] { WindowCloseResult.Cancel }, closed);
            Assert.False(TestWorld.IsOpen("FloatingWindow"));
        }

        [Fact]
        public void WindowsOfOneIdCloseOneByOneAndASingleLoadClosesTheOthers()
        {
            Boot();
            SceneManager.RegisterScene(Blank);
            SceneManager.RegisterScene(OtherBlank);
            List<object> first = new List<object>(), second = new List<object>(), third = new List<object>();
            Open(Blank, null, first);
            Open(Blank, null, second);
            // Closing an id with no open window leaves both lists untouched.
            WindowManager.Instance.CloseWindow("NotOpenWindow", 0);
            // Each close takes one window of the id, oldest first: the first gets 1, the second
            // gets 2, and the third close finds none, so 3 is never recorded.
            WindowManager.Instance.CloseWindow(Blank, 1);
            WindowManager.Instance.CloseWindow(Blank, 2);
            WindowManager.Instance.CloseWindow(Blank, 3);
            EngineHost.Frame();
            Assert.Equal(new object[] { 1 }, first);
            Assert.Equal(new object[] { 2 }, second);
            Assert.False(TestWorld.IsOpen(Blank));

            Open(Blank, null, third);
            // A Single load closes the Blank window that is still open, and its callback gets a
            // null result.
            Open(OtherBlank, null, null, LoadSceneMode.Single);
            Assert.Equal(new object[] { null }, third);
            Assert.False(TestWorld.IsOpen(Blank));
            Assert.True(TestWorld.IsOpen(OtherBlank));
            // The manager itself survives the Single load.
            Assert.True(WindowManager.Instance != null);
            // The window already reported once, so this later close adds nothing to its list.
            WindowManager.Instance.CloseWindow(Blank, 4);
            Assert.Single(third);
        }

        private static void Escape()
        {
            // A tap: down one frame, up the next (GameController acts on the up); the prompt loads after.
            Input.SetKeyDown(KeyCode.Escape);
            // Four frames: key down, key up, GameController acting on the up, then the prompt
            // scene loading.
            EngineHost.Frame();
            EngineHost.Frame();
            EngineHost.Frame();
            EngineHost.Frame();
        }

        [Fact]
        public void EscapeOpensTheQuitPromptAndASecondEscapeWhileOneIsOpenQuits()
        {
            Boot();
            // The press counter is static, so an earlier test could leave it above zero.
            GameController.QuitCounter = 0;
            Escape();
            Assert.True(TestWorld.IsOpen("QuitFloatingWindow"));
            Assert.Equal(LanguageManager.Instance.GetTextValue("SettingQuitText"), Object.FindObjectOfType<FloatingWindowController>().ContentText.text);
            Assert.False(Application.QuitRequested);
            // The prompt closes itself after 2 s, and its press no longer counts.
            for (var i = 0; i < 3; i++)
            {
                // Three frames given 1f each run past the prompt's 2 s timeout.
                EngineHost.Frame(1f);
            }
            Assert.False(TestWorld.IsOpen("QuitFloatingWindow"));
            // Once the prompt has timed out, this press only opens it again; the press after it
            // quits.
            Escape();
            Assert.False(Application.QuitRequested);
            Escape();
            Assert.True(Application.QuitRequested);
        }

        /// <summary>The settings are process-wide: the defaults, saved.</summary>
        private static void DefaultSettings()
        {
            var settings = PlayerSettings.Instance;
            // False mute and false static joystick are the state the settings window shows as all
            // toggles on.
            settings.SoundMute = settings.EffectMute = settings.StaticJoystick = false;
            settings.LanguageCode = "zh-CN";
            settings.SavePlayerSettings();
            LanguageManager.Instance.ChangeLanguage("zh-CN");
        }

        [Fact]
        public void TheSettingsWindowSavesSoundEffectsJoystickAndLanguageOnOk()
        {
            Boot();
            DefaultSettings();
            try
            {
                Open("SettingsWindow");
                var window = Object.FindObjectOfType<SettingWindowController>();
                Assert.True(window.SoundToggle.isOn && window.EffectToggle.isOn && window.JoystickToggle.isOn && window.CnToggle.isOn);
                // Turning a toggle off sets its flag: muted sound, muted effects, and for the
                // joystick toggle StaticJoystick true.
                window.SoundToggle.isOn = false;
                window.EffectToggle.isOn = false;
                window.JoystickToggle.isOn = false;
                window.EnToggle.isOn = true;
                window.OkButton.onClick.Invoke();
                EngineHost.Frame();
                Assert.False(TestWorld.IsOpen("SettingsWindow"));
                Assert.True(SoundManager.Instance.BGMAudioSource.mute && SoundManager.Instance.EffectSource.mute);
                // The language change takes effect on OK, and the English text for this key is
                // "OK".
                Assert.Equal("OK", LanguageManager.Instance.GetTextValue("OKButtonText"));
                // What OK wrote, read as the next start reads it.
                var saved = JsonConvert.DeserializeObject<PlayerSettings>(FileHelper.ReadFile(GameSettings.DataSavePath + "/PlayerData.dat", true));
                Assert.True(saved.SoundMute && saved.EffectMute && saved.StaticJoystick);
                Assert.Equal("en", saved.LanguageCode);
            }
            finally
            {
                // Restores the defaults even if an assertion failed, so later tests start with
                // sound on and zh-CN.
                DefaultSettings();
            }
        }

        [Fact]
        public void BuyingAnOutfitClosesThePurchaseWindowWithSuccessAndWithoutGoldReportsIt()
        {
            Boot();
            var settings = PlayerSettings.Instance;
            var hat = ProductSetting.Instance.GetProduct((int)PartType.HatType, 2);
            // Forces the hat to be unowned and the gold to be one short of its price, whatever
            // earlier tests left.
            hat.IsOwned = false;
            settings.Gold = hat.Price - 1;
            var results = new List<object>();
            var context = new PurchaseContext { BuyType = (int)PartType.HatType, BuyId = 2, Cost = hat.Price.ToString() };
            // Each purchase reopens the window with the same context, presses the button and waits
            // until the window has closed.
            System.Action buy = () =>
            {
                Open("PurchaseWindow", context, results);
                Object.FindObjectOfType<PurchaseController>().PurchaseButton.onClick.Invoke();
                Assert.True(EngineHost.RunUntil(() => !TestWorld.IsOpen("PurchaseWindow"), 5));
            };

            buy();
            // Without enough gold the window closes with a null result and changes nothing, and
            // the gold prompt opens.
            Assert.Equal(new object[] { null }, results);
            Assert.Equal(hat.Price - 1, settings.Gold);
            Assert.False(hat.IsOwned);
            Assert.True(TestWorld.IsOpen("FloatingWindow") && TestWorld.IsOpen("PurchaseGoldWindow"));

            // Item 1 raises the gold by one: Price − 1 + 1 = Price, and buying leaves 0, as
            // checked below.
            settings.AddItem(1, 1);
            buy();
            Assert.Equal(BuyItemError.OK, results[1]);
            Assert.True(settings.CheckItemOwned((int)PartType.HatType, 2));
            Assert.Equal(0, settings.Gold);

            // An owned outfit is not sold again.
            settings.AddItem(1, hat.Price);
            // With the hat now owned, the result is null and the gold stays at Price.
            buy();
            Assert.Null(results[2]);
            Assert.Equal(hat.Price, settings.Gold);
        }

        /// <summary>Only these daily tasks, finished by the battle events that count them.</summary>
        private static Task[] FinishedTasks(params int[] ids)
        {
            var tasks = PlayerSettings.Instance.TaskManager;
            // Clearing the dictionary leaves only the requested tasks.
            tasks.TaskDictionary.Clear();
            var added = ids.Select(id => tasks.AddTask(TemplateDataManager.TaskInfoTemplateManager.GetByTaskId(id), true)).ToArray();
            // Twenty rounds of kill and damage events are enough to finish the tasks these tests
            // use, as the assertion below checks.
            for (var i = 0; i < 20; i++)
            {
                GlobalEvent.Instance.SendEvent(GlobalEventId.PlayerKilling, tasks.PlayerController);
                GlobalEvent.Instance.SendEvent(GlobalEventId.MakeDamage, tasks.PlayerController);
            }
            // TaskGetPrize means finished with the prize not yet taken.
            Assert.All(added, t => Assert.Equal(TaskState.TaskGetPrize, t.State));
            return added;
        }

        /// <summary>The daily task panel of the battle end window.</summary>
        private static DailyTaskPanelController DailyPanel()
        {
            // Loads the panel scene directly through SceneManager, not through the window manager,
            // so there is no open or close callback.
            SceneManager.RegisterScene("DailyTaskPanel", typeof(DailyTaskPanelController));
            SceneManager.LoadScene("DailyTaskPanel", LoadSceneMode.Additive);
            EngineHost.Frame();
            return Object.FindObjectOfType<DailyTaskPanelController>();
        }

        [Fact]
        public void AFinishedDailyTasksPrizeButtonAddsThePrize()
        {
            Boot();
            var task = FinishedTasks(101)[0];
            var panel = DailyPanel();
            // With a finished task waiting, the panel shows the first prize's amount as its coin
            // text.
            Assert.True(panel.CheckFinishTask());
            Assert.Equal(task.TemplateData.Prize[0].Num.ToString(), panel.Coin.text);
            var gold = PlayerSettings.Instance.Gold;
            panel.GainReward();
            // Taking the reward adds that amount and moves the task to TaskFinish, so it is not
            // offered again.
            Assert.Equal(gold + task.TemplateData.Prize[0].Num, PlayerSettings.Instance.Gold);
            Assert.Equal(TaskState.TaskFinish, task.State);
        }

        [Fact]
        public void ThePrizePanelOffersTheNextFinishedTaskAndPaysEachOnce()
        {
            Boot();
            var tasks = FinishedTasks(101, 102);
            var panel = DailyPanel();
            var none = 0;
            // Counts how often the panel reports that no finished task is left.
            panel.OnNoTask += () => none++;
            var gold = PlayerSettings.Instance.Gold;
            panel.CheckFinishTask();
            panel.GainReward();
            // The next task shows once the reward animation is over.
            EngineHost.Frame();
            Assert.True(panel.TaskPanel.activeSelf);
            Assert.Equal(0, none);
            // The second reward pays the second task; with none left, OnNoTask fires once here.
            panel.GainReward();
            EngineHost.Frame();
            // A third call with no task left fires OnNoTask again but pays nothing: the gold
            // equals the start plus both prizes.
            panel.GainReward();
            EngineHost.Frame();
            Assert.False(panel.TaskPanel.activeSelf);
            Assert.Equal(2, none);
            Assert.Equal(gold + tasks.Sum(t => t.TemplateData.Prize[0].Num), PlayerSettings.Instance.Gold);
        }
    }
}
