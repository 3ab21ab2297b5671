// The host's part of Unity for the client scripts: the first scene's root object and the window
// scenes' root components. Scenes themselves are not written; the engine stand-in builds them
// from these lists.
using System;
using System.Collections.Generic;
using Assets.Code.Control;

using Assets.Code.Core.Window;
using Assets.Code.Views.Common;
using Assets.Code.Views.FloatingWindow;
using Assets.Code.Views.Guide;
using Assets.Code.Views.PurchaseGemWindow;
using Assets.Code.Views.PurchaseGoldWindow;
using Code.Control;
using ProjectMeltaLin.Code.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    /// <summary>The first scene: the root object that outlives the window scenes.</summary>
    public const string FirstScene = "Game";

    /// <summary>
    /// The root object's components. GameController's NetworkManager is its own (serialized)
    /// reference, which the scene fills as a child object.
    /// </summary>
    public static readonly Type[] RootComponents =
    {
        typeof(WindowManager), typeof(LoadingManager), typeof(ModalPanel), typeof(SoundManager),
        typeof(MyAudioManager), typeof(SpecialEffectManager), typeof(SystemStateChecker),
        typeof(PaymentCallbackManager), typeof(AdsManager), typeof(NativeShare), typeof(RangeEventController), typeof(GameController)
    };

    /// <summary>
    /// Each window id (a scene name) and the root components its scene holds; what these reference
    /// in their fields the scene holds too.
    /// </summary>
    public static readonly Dictionary<string, Type[]> WindowScenes = new Dictionary<string, Type[]>
    {
        { "FirstLoadingWindow", new[] { typeof(FirstLoadingWindowController) } },
        { "LoginWindow", new[] { typeof(LoginPageController), typeof(NavigatePanelController) } },
        { "TopBarWindow", new[] { typeof(TopBarWindowController), typeof(CoinController), typeof(GemController) } },
        { "HeroConfigWindow", new[] { typeof(HeroConfigWindowController) } },
        { "HeroDetailWindow", new[] { typeof(HeroDetailWindowController) } },
        { "DecorationWindow", new[] { typeof(DecorationWindowController) } },
        { "CharactorSelectWindow", new[] { typeof(CharacterSelectorController) } },
        { "PurchaseWindow", new[] { typeof(WindowContextInitializer), typeof(PurchaseController) } },
        { "LotteryWindow", new[] { typeof(LotteryWindowController) } },
        { "EveryDayTaskWindow", new[] { typeof(EveryDayTaskWindowController) } },
        { "EquipWindow", new[] { typeof(EquipWindowController) } },
        { "MasterLevelWindow", new[] { typeof(MasterLevelDetailWindow) } },
        { "RankWindow", new[] { typeof(RankWindowController) } },
        { "PurchaseGemWindow", new[] { typeof(PurchaseGemController) } },
        { "PurchaseGoldWindow", new[] { typeof(PurchaseGoldController) } },
        { "ShowAdsWindow", new[] { typeof(ShowAdsController) } },
        { "SettingsWindow", new[] { typeof(SettingWindowController) } },
        { "GuideWindow", new[] { typeof(WindowContextInitializer), typeof(GuideWindowController) } },
        { "FloatingWindow", new[] { typeof(WindowContextInitializer), typeof(FloatingWindowController) } },
        { "QuitFloatingWindow", new[] { typeof(WindowContextInitializer), typeof(FloatingWindowController) } },
        { "WaitingWindow", new[] { typeof(WaitingWindowController) } },
        { "BattleNet", new[] { typeof(BattleCanvasController), typeof(HeroManager) } },
        { "BattleNetEndWindow", new[] { typeof(WindowContextInitializer), typeof(GameFinishManager) } },
    };

    /// <summary>The prefabs (art, no components of the project's) that the login window loads.</summary>
    public static readonly string[] BlankPrefabs = { "Prefabs/Heart", "Prefabs/Bullet" };

    /// <summary>
    /// Registers the scenes and loads the first one, as Unity does when the player starts; the
    /// game then goes on frame by frame (EngineHost).
    /// </summary>
    public static GameController Boot()
    {
        foreach (var window in WindowScenes)
        {
            SceneManager.RegisterScene(window.Key, window.Value);
        }
        SceneManager.RegisterScene(FirstScene, RootComponents);
        foreach (var prefab in BlankPrefabs)
        {
            Resources.RegisterPrefab(prefab);
        }
        // A window scene's context initializer names its own window, as the saved scene does. This
        // runs before WindowManager hands the context over (it subscribes later, in its Awake).
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            foreach (var root in scene.GetRootGameObjects())
            {
                foreach (var initializer in root.GetComponentsInChildren<WindowContextInitializer>(true))
                {
                    initializer.TargetWindowId = string.IsNullOrEmpty(initializer.TargetWindowId) ? scene.name : initializer.TargetWindowId;
                }
            }
        };
        SceneManager.LoadScene(FirstScene);
        EngineHost.Frame();
        // The network manager makes its client when the game connects; the scene holds none.
        var network = GameController.Instance.NetwornManager;
        UnityEngine.Object.DestroyImmediate(network.Client);
        network.Client = null;
        // The scene's sound manager holds the menu and the battle music (BGM 0 and 1).
        GameController.Instance.GetComponent<SoundManager>().BGMList.AddRange(new[] { new AudioClip(), new AudioClip() });
        return GameController.Instance;
    }
}
