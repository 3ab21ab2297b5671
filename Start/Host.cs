// The host's part of Unity for the client scripts: the first scene's root object, the window
// scenes and the prefabs, each in its plainest form: the components and named objects that the
// code gets, finds or binds, and the values the saved scenes set. Scenes themselves are not
// written; the engine stand-in builds them from these registrations, with blank art.
using System;
using Assets.Code.Control;
using Assets.Code.Core.Window;
using Assets.Code.Views.FloatingWindow;
using Code.Control;
using ProjectMeltaLin.Code.Core;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Host
{
    /// <summary>The first scene: the root object that outlives the window scenes.</summary>
    public const string FirstScene = "Game";

    /// <summary>
    /// The root object's components. GameController's NetworkManager is its own (serialized)
    /// reference, which the scene holds as a child object.
    /// </summary>
    public static readonly Type[] RootComponents =
    {
        typeof(WindowManager), typeof(LoadingManager), typeof(ModalPanel), typeof(SoundManager),
        typeof(MyAudioManager), typeof(SpecialEffectManager), typeof(SystemStateChecker),
        typeof(PaymentCallbackManager), typeof(AdsManager), typeof(NativeShare), typeof(RangeEventController), typeof(GameController)
    };

    /// <summary>The prefabs (art, no components of the project's) that the login window loads.</summary>
    public static readonly string[] BlankPrefabs = { "Prefabs/Heart", "Prefabs/Bullet" };

    /// <summary>
    /// Registers the scenes and prefabs and loads the splash scene, as Unity does when the player
    /// starts, until the splash has loaded the first scene; the game then goes on frame by frame
    /// (EngineHost).
    /// </summary>
    public static GameController Boot()
    {
        RegisterWindows();
        RegisterBattle();
        RegisterScreens();
        RegisterShops();
        // The scene's sound manager holds the menu and the battle music (BGM 0 and 1).
        SceneManager.RegisterScene(FirstScene, RootComponents, new[] { typeof(NetworkManager) },
            root => root.GetComponent<SoundManager>().BGMList.AddRange(new[] { new AudioClip(), new AudioClip() }));
        foreach (var prefab in BlankPrefabs)
        {
            Prefab(prefab);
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
        // The game starts at the splash, which loads the first scene.
        SceneManager.LoadScene(SplashScene);
        EngineHost.RunUntil(() => GameController.Instance != null, 10);
        return GameController.Instance;
    }

    /// <summary>The window scenes that are not part of the battle, the main screens or the shops.</summary>
    private static void RegisterWindows()
    {
        Scene("FirstLoadingWindow", new[] { typeof(FirstLoadingWindowController) });
        Scene("CharactorSelectWindow", new[] { typeof(CharacterSelectorController) },
            new[] { typeof(CSScrollViewController), typeof(RightPanelController), typeof(ChatPanelController), typeof(PropertyViewController) });
        Scene("PurchaseWindow", new[] { typeof(WindowContextInitializer), typeof(PurchaseController) }, null, root => Avatar(root, "Avatar"));
        Scene("ShowAdsWindow", new[] { typeof(ShowAdsController) });
        Scene("SettingsWindow", new[] { typeof(SettingWindowController) });
        Scene("FloatingWindow", new[] { typeof(WindowContextInitializer), typeof(FloatingWindowController) });
        Scene("QuitFloatingWindow", new[] { typeof(WindowContextInitializer), typeof(FloatingWindowController) });
        Scene("WaitingWindow", new[] { typeof(WaitingWindowController) });
    }

    /// <summary>The battle scenes and prefabs (Host.Battle.cs).</summary>
    static partial void RegisterBattle();

    /// <summary>The main screens: login, hero, detail, decoration, lottery, guide, splash (Host.Screens.cs).</summary>
    static partial void RegisterScreens();

    /// <summary>The top bar, the reward and the shop screens (Host.Shops.cs).</summary>
    static partial void RegisterShops();

    /// <summary>
    /// A scene: a root object named after it with these components; the held (own) types fill the
    /// references to them; build adds the named objects and the saved values.
    /// </summary>
    private static void Scene(string name, Type[] roots, Type[] held = null, Action<GameObject> build = null)
    {
        SceneManager.RegisterScene(name, roots, held, build);
    }

    /// <summary>A prefab: its root components; the held (own) types fill the references to them; build adds the rest.</summary>
    private static void Prefab(string path, Type[] components, Type[] held, Action<GameObject> build)
    {
        Resources.RegisterPrefab(path, components, held, build);
    }

    private static void Prefab(string path, params Type[] components)
    {
        Resources.RegisterPrefab(path, components);
    }

    /// <summary>The object at path under parent (made where missing) with its T, added where missing.</summary>
    private static T Child<T>(GameObject parent, string path) where T : Component
    {
        Transform at = parent.transform;
        foreach (var name in path.Split('/'))
        {
            var next = at.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.SetParent(at, false);
            }
            at = next;
        }
        return at.GetComponent<T>() ?? at.gameObject.AddComponent<T>();
    }
}
