using System;
using System.Collections.Generic;
using Assets.Code.Core.Window;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Opens each window by loading the scene named by its id and closes it by unloading that scene.
/// Several windows of one id may be open at once; CloseWindow closes the one opened first.
/// </summary>
public class WindowManager : MonoBehaviour
{
    public static WindowManager Instance { get; private set; }

    /// <summary>
    /// The window a tab switch opens once the current window's exit animation ends.
    /// </summary>
    public string NextWindowId { get; set; }

    /// <summary>
    /// Raised after the window scene's Awake and before its Start, so controllers can take the
    /// context in Start.
    /// </summary>
    public event Action<Window> WindowOpened;

    private readonly List<Window> _windows = new List<Window>();

    void Awake()
    {
        // Must run before any window's Awake: WindowContextInitializer subscribes there.
        if (Instance == null)
        {
            Instance = this;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    public void OpenWindow(string id, Action<Window> onOpened = null, Action<Window, object> onClosed = null,
        object context = null, LoadSceneMode mode = LoadSceneMode.Additive)
    {
        if (mode == LoadSceneMode.Single)
        {
            // A single load replaces every loaded scene, so every tracked window closes with it.
            var replaced = _windows.ToArray();
            _windows.Clear();
            foreach (var window in replaced)
            {
                window.WindowStatus = WindowStatus.Closed;
                window.Loaded = false;
                if (window.OnClosedAction != null)
                {
                    window.OnClosedAction(window, null);
                }
            }
        }

        var newWindow = new Window
        {
            WindowId = id,
            RawContext = context,
            LoadMode = mode,
            OnOpenedAction = onOpened,
            OnClosedAction = onClosed,
            WindowStatus = WindowStatus.Loading
        };
        _windows.Add(newWindow);
        SceneManager.LoadSceneAsync(id, mode);
    }

    /// <summary>
    /// Does nothing when no window of this id is open. The roots' closing handlers (e.g. an exit
    /// animation) decide when the scene is unloaded; the close callback then gets the result.
    /// </summary>
    public void CloseWindow(string id, object result = null)
    {
        var window = _windows.Find(w => w.WindowId == id && w.WindowStatus == WindowStatus.Loaded);
        if (window == null)
        {
            return;
        }

        window.WindowStatus = WindowStatus.Closing;
        var handlers = new List<IWindowClosingHandler>();
        foreach (var root in window.Roots)
        {
            handlers.AddRange(root.GetComponents<IWindowClosingHandler>());
        }

        // The scene is unloaded once every handler has called back.
        var waiting = handlers.Count;
        Action doClose = () =>
        {
            if (--waiting <= 0 && window.WindowStatus == WindowStatus.Closing)
            {
                _windows.Remove(window);
                window.Loaded = false;
                window.WindowStatus = WindowStatus.Closed;
                SceneManager.UnloadSceneAsync(window.Scene);
                if (window.OnClosedAction != null)
                {
                    window.OnClosedAction(window, result);
                }
            }
        };
        if (waiting == 0)
        {
            doClose();
        }
        foreach (var handler in handlers)
        {
            handler.OnWindowClosed(doClose);
        }
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        var window = _windows.Find(w => w.WindowId == scene.name && w.WindowStatus == WindowStatus.Loading);
        if (window == null)
        {
            return;
        }

        var roots = scene.GetRootGameObjects();
        window.Roots = new Transform[roots.Length];
        for (var i = 0; i < roots.Length; i++)
        {
            window.Roots[i] = roots[i].transform;
        }
        window.Scene = scene;
        window.Loaded = true;
        window.WindowStatus = WindowStatus.Loaded;

        if (WindowOpened != null)
        {
            WindowOpened(window);
        }
        if (window.OnOpenedAction != null)
        {
            window.OnOpenedAction(window);
        }
    }
}
