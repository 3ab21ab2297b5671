using System;
using System.IO;
using Assets.Code.Core;
using Assets.Code.Settings;
using GameServerStandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in and the client's singletons are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>What the client tests share: a fresh engine, the loaded data, the server stand-in.</summary>
    public static class TestWorld
    {
        private static bool _loaded;

        /// <summary>
        /// Destroys every object and scene. The saves go to a new empty folder and the settings
        /// are loaded once per process, as the client does once per run.
        /// </summary>
        public static void Reset()
        {
            EngineHost.Reset();
            // A frame makes this thread the engine's main thread (its SynchronizationContext).
            EngineHost.Frame();
            if (!_loaded)
            {
                _loaded = true;
                Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "client-tests", Guid.NewGuid().ToString("N"));
                // As FirstLoadingWindowController.InitResource does.
                GameSettings.Load();
                RawDataManager.Instance.Init();
                ProductSetting.Instance.Load();
                NameSetting.Instance.Init();
                PlayerSettings.LoadSettings();
            }
        }

        /// <summary>The program from its start to the login window and the top bar.</summary>
        public static LoginPageController Login()
        {
            Host.Boot();
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null && IsOpen("TopBarWindow"), 20));
            EngineHost.Frame();
            return Object.FindObjectOfType<LoginPageController>();
        }

        public static bool IsOpen(string id)
        {
            return SceneManager.GetSceneByName(id).isLoaded;
        }

        /// <summary>The server stand-in's shipped settings, changed by the caller.</summary>
        public static ServerSettings ServerSettings(Action<ServerSettings> change = null)
        {
            var settings = GameServerStandIn.ServerSettings.Load(Path.Combine(AppContext.BaseDirectory, "settings.json"));
            change?.Invoke(settings);
            return settings;
        }

        /// <summary>Starts the web service and the game server; dispose to stop both.</summary>
        public static IDisposable StartServer(ServerSettings settings = null)
        {
            settings = settings ?? ServerSettings();
            var http = new HttpService(settings);
            var game = new GameService(settings);
            http.Start();
            game.Start();
            return new Both(http, game);
        }

        private sealed class Both : IDisposable
        {
            private readonly IDisposable _a, _b;
            public Both(IDisposable a, IDisposable b) { _a = a; _b = b; }
            public void Dispose() { _b.Dispose(); _a.Dispose(); }
        }
    }
}
