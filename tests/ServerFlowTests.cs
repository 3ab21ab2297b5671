using System;
using Assets.Code.Control;
using Assets.Code.Models.Skills;
using Assets.Code.Settings;
using GameServer.ServerGameEngine.Network.Client;
using Lidgren.Network;
using MeltaLin.Protocol.RankServer;
using MeltaLinServer.GameLogic.Settings;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

namespace Tests
{
    /// <summary>The client's flows against the server stand-in: version, join, battle, rank list, finish.</summary>
    public class ServerFlowTests
    {
        // What GameSettings.InitSettings loads (the start button calls it); prefabs are not shipped.
        private static readonly string[] BattlePrefabs = { "HeroNet", "RankListObject", "Trap1Object", "Trap2Object",
            "Trap3Object", "TrapFireObject", "TrapBlackHoleObject", "TrapIceObject", "ThrowingObject",
            "ThrowingObstacleObject", "RuneObject", "Items/Fan", "Items/Bounce", "Items/TransPort", "Items/Missile" };

        private static bool _joined;

        private static LoginPageController Login()
        {
            Host.Boot();
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null, 20));
            EngineHost.Frame();
            return Object.FindObjectOfType<LoginPageController>();
        }

        /// <summary>Presses the login window's start button, as the player does.</summary>
        private static void PressStart()
        {
            var button = Login().LoginButton;
            foreach (var path in BattlePrefabs)
            {
                Resources.RegisterPrefab("Prefabs/" + path, typeof(LidgrenGameObject));
            }
            _joined = false;
            button.onClick.AddListener(() => _joined = true);
            button.StartButton.onClick.Invoke();
        }

        /// <summary>A prefab holding what the job needs of the real one.</summary>
        private static GameObject Prefab(string name, params Type[] components)
        {
            Resources.RegisterPrefab("ServerFlowTests/" + name, components);
            return Resources.Load<GameObject>("ServerFlowTests/" + name);
        }

        private static void Join()
        {
            PressStart();
            Assert.True(EngineHost.RunUntil(() => _joined, 20));
        }

        /// <summary>Opens the battle window; returns its HeroManager once it has the player's hero.</summary>
        private static HeroManager EnterBattle()
        {
            LidgrenGameObject.RegisterPrefab(GameObjectType.HeroNetController, Prefab("Hero", typeof(LidgrenGameObject),
                typeof(HeroBaseController), typeof(HeroMessageHandler), typeof(LidgrenTransformSnapShot)));
            // As the login window does when its closing animation ends.
            WindowManager.Instance.OpenWindow("BattleNet", null, null, null, LoadSceneMode.Single);
            Assert.True(EngineHost.RunUntil(() => HeroManager.Instance != null
                && HeroManager.Instance.GetHero(PlayerSettings.Instance.PlayerUID) != null, 20));
            return HeroManager.Instance;
        }

        [Fact]
        public void TheVersionCheckLeadsToTheServerList()
        {
            TestWorld.Reset();
            var settings = TestWorld.ServerSettings();
            using (TestWorld.StartServer(settings))
            {
                Host.Boot();
                Assert.True(EngineHost.RunUntil(() => NetworkManager.Instance.GetNetworkServerList().ContainsKey(settings.ServerGroup), 20));
                var server = Assert.Single(NetworkManager.Instance.GetNetworkServerList()[settings.ServerGroup]);
                Assert.Equal((settings.ServerGroup, settings.ServerName, settings.GameHost, settings.GamePort),
                    (server.Group, server.Name, server.Domain, server.Port));
            }
        }

        [Fact]
        public void ANewerVersionAsksToUpdateFirst()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer(TestWorld.ServerSettings(s => s.NewVersion = GameSettings.ServerUrlConfig.UpdateVersion + 1)))
            {
                Host.Boot();
                var modal = ModalPanel.Instance();
                var prompt = LanguageManager.Instance.GetTextValue("ModelChoiceTitle4");
                Assert.True(EngineHost.RunUntil(() => modal.question.text == prompt, 20));
                Assert.Empty(NetworkManager.Instance.GetNetworkServerList());
                // "Not now" goes on to the server list and the login window.
                modal.button1.onClick.Invoke();
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null, 20));
            }
        }

        [Fact]
        public void TheStartButtonJoinsTheGame()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                Join();
                Assert.Equal(TestWorld.ServerSettings().LevelName, GameController.Instance.LevelName);
                Assert.False(string.IsNullOrEmpty(PlayerSettings.Instance.PlayerUID));
                Assert.Equal(PlayerSettings.Instance.PlayerUID, NetworkManager.Instance.Client.PlayerId);
            }
        }

        [Fact]
        public void AJoinErrorShowsItsMessage()
        {
            TestWorld.Reset();
            var uid = PlayerSettings.Instance.PlayerUID;
            // The stand-in refuses a join without a player id.
            PlayerSettings.Instance.PlayerUID = null;
            try
            {
                using (TestWorld.StartServer())
                {
                    PressStart();
                    var error = ErrorCodeUtil.GetDescription(1);
                    Assert.True(EngineHost.RunUntil(() => ModalPanel.Instance().question.text == error, 20));
                    Assert.False(_joined);
                    Assert.NotEqual(NetPeerStatus.Running, NetworkManager.Instance.Client.NetClient.Status);
                }
            }
            finally
            {
                PlayerSettings.Instance.PlayerUID = uid;
            }
        }

        [Fact]
        public void TheHeroSpawnsAndFollowsTheJoystick()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                Join();
                var heroes = EnterBattle();
                var player = heroes.GetHero(PlayerSettings.Instance.PlayerUID);
                Assert.Same(player, heroes.CurrentPlayer);
                var hero = player.GetComponent<HeroMessageHandler>();
                hero.SendDirJoystickChange(Vector2.up);
                Assert.True(EngineHost.RunUntil(() => hero.transform.position.y > 1, 10));
                Assert.Equal(0, hero.transform.position.x, 2);
            }
        }

        [Fact]
        public void TheGlobalRankListComesBack()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                Join();
                RankListRsp rank = null;
                NetworkManager.Instance.OnGlobalRankListUpdate += r => rank = r;
                NetworkManager.Instance.SendGetPlayerRank(0, 10);
                Assert.True(EngineHost.RunUntil(() => rank != null, 10));
                Assert.Equal(1, rank.PlayerCount);
                Assert.Equal(PlayerSettings.Instance.PlayerUID, rank.MyScoreInfo.PlayerId);
            }
        }

        [Fact]
        public void TheGameFinishGrantsTheRewards()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer(TestWorld.ServerSettings(s => s.BattleSeconds = 2)))
            {
                Join();
                LidgrenGameObject.RegisterPrefab(GameObjectType.HeroRankNpc,
                    Prefab("Controller", typeof(LidgrenGameObject), typeof(HotpotGameControllerHandler)));
                // The battle's stats (in the level scene, not written), kept through the battle window's load.
                var stats = new GameObject().AddComponent<BattleStatsManager>();
                Object.DontDestroyOnLoad(stats.gameObject);
                var hero = EnterBattle().GetHero(PlayerSettings.Instance.PlayerUID).GetComponent<HeroMessageHandler>();
                stats.BattleStarted = true;
                // One point for the skill: 10 coins, on top of 100 for the first rank.
                hero.SendSkill(SkillId.SkillThrowing);
                var gold = PlayerSettings.Instance.Gold;
                var games = PlayerSettings.Instance.GameFinishCount;
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<GameFinishManager>() != null, 10));
                var finish = Object.FindObjectOfType<GameFinishManager>();
                Assert.False(stats.BattleStarted);
                Assert.Equal(games + 1, PlayerSettings.Instance.GameFinishCount);
                // The window's Animator calls these as the rank and the score are shown.
                finish.OnShowRank();
                finish.OnShowScoreEnd();
                Assert.Equal(gold + 110, PlayerSettings.Instance.Gold);
            }
        }
    }
}
