/*
 * Runs the client's network flows against the server that TestWorld.StartServer starts, with
 * settings from TestWorld.ServerSettings edited per test where needed. EnterBattle chains the
 * start button press in PressStart, the wait for the login scene to unload, the login page's
 * MoveToNextWindow, and the wait for the battle level and the player's hero. Rival connects a
 * second Lidgren client straight to the server and asks it to add a player, so a battle can hold
 * two heroes. BackToLogin leaves the end-of-game window, which the battle tests reach once the
 * server's BattleSeconds run out. Every test resets the world first.
 */
using System.IO;
using System.Linq;
using System.Net;
using Assets.Code.Control;
using Assets.Code.Settings;
using Assets.Code.Utils;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client;
using Lidgren.Network;
using MeltaLinServer.GameLogic.Settings;
using Newtonsoft.Json;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using PlayerCreateInfo = Assets.Code.Control.PlayerCreateInfo;

namespace Tests
{
    /// <summary>The client's flows against the server stand-in: version, join, battle, rank list, finish.</summary>
    public class ServerFlowTests
    {
        /// <summary>
        /// Set by the listener that PressStart adds, and cleared on each press.
        /// </summary>
        private static bool _joined;

        /// <summary>Presses the login window's start button, as the player does.</summary>
        private static LoginPageController PressStart(LoginPageController login = null)
        {
            login = login ?? TestWorld.Login();
            _joined = false;
            // The login button's own onClick firing is taken as the sign that the join went
            // through: TheStartButtonTakesThePlayerIntoTheBattle expects the flag set, and
            // AJoinErrorShowsItsMessage expects it clear.
            login.LoginButton.onClick.AddListener(() => _joined = true);
            login.LoginButton.StartButton.onClick.Invoke();
            return login;
        }

        /// <summary>
        /// From the start button into the battle; returns the player's own hero once the level is
        /// open. A new player joins in guide mode; one who has finished the guide, the shared game.
        /// </summary>
        private static HeroNetController EnterBattle(LoginPageController login = null, bool newPlayer = false)
        {
            login = login ?? TestWorld.Login();
            // Written before the press, so the join picks guide mode for a new player and the
            // shared game otherwise.
            PlayerSettings.Instance.GuideFinish = !newPlayer;
            login = PressStart(login);
            // Waits for the login scene to unload before calling what its closing animation would
            // call at its end.
            Assert.True(EngineHost.RunUntil(() => !SceneManager.GetSceneByName("LoginWindow").isLoaded, 20));
            // As the login window's closing animation does at its end.
            login.MoveToNextWindow();
            // The battle is ready once the hero manager exists, holds the player's hero, and the
            // battle level scene is loaded.
            Assert.True(EngineHost.RunUntil(() => HeroManager.Instance != null && HeroManager.Instance.CurrentPlayer != null
                && SceneManager.GetSceneByName(Host.BattleLevel).isLoaded, 20));
            // One more frame so that what the new objects set up on start is in place.
            EngineHost.Frame();
            // The cast throws if the player's hero is not a HeroNetController.
            return (HeroNetController)HeroManager.Instance.CurrentPlayer;
        }

        [Fact]
        public void TheVersionCheckLeadsToTheServerList()
        {
            TestWorld.Reset();
            // The settings are kept so that the server list entry can be compared with the same
            // values.
            var settings = TestWorld.ServerSettings();
            using (TestWorld.StartServer(settings))
            {
                Host.Boot();
                Assert.True(EngineHost.RunUntil(() => NetworkManager.Instance.GetNetworkServerList().ContainsKey(settings.ServerGroup), 20));
                // Assert.Single fails unless the group holds exactly one server, and returns that
                // server.
                var server = Assert.Single(NetworkManager.Instance.GetNetworkServerList()[settings.ServerGroup]);
                Assert.Equal((settings.ServerGroup, settings.ServerName, settings.GameHost, settings.GamePort),
                    (server.Group, server.Name, server.Domain, server.Port));
            }
        }

        [Fact]
        public void ANewerVersionAsksToUpdateFirst()
        {
            TestWorld.Reset();
            // The server reports a version one above the client's UpdateVersion.
            using (TestWorld.StartServer(TestWorld.ServerSettings(s => s.NewVersion = GameSettings.ServerUrlConfig.UpdateVersion + 1)))
            {
                Host.Boot();
                var modal = ModalPanel.Instance();
                var prompt = LanguageManager.Instance.GetTextValue("ModelChoiceTitle4");
                Assert.True(EngineHost.RunUntil(() => modal.question.text == prompt, 20));
                // While the prompt is shown, the server list is still empty.
                Assert.Empty(NetworkManager.Instance.GetNetworkServerList());
                // "Not now" goes on to the server list and the login window.
                modal.button1.onClick.Invoke();
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null, 20));
            }
        }

        [Fact]
        public void TheStartButtonTakesThePlayerIntoTheBattle()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                // A new player, so the join is in guide mode and the rookie guide exists.
                var hero = EnterBattle(newPlayer: true);
                Assert.True(_joined);
                Assert.Equal(PlayerSettings.Instance.PlayerUID, NetworkManager.Instance.Client.PlayerId);
                Assert.True(hero.IsPlayer);
                Assert.Equal(PlayerSettings.Instance.Name, hero.HeroObject.Name);
                // The hero starts with 3 hit points.
                Assert.Equal(3, hero.HeroObject.CurrentHp);
                Assert.NotNull(RookieGuideController.Instance);
            }
        }

        [Fact]
        public void AJoinErrorShowsItsMessage()
        {
            TestWorld.Reset();
            // Kept to be put back in finally, since PlayerSettings is shared by all tests.
            var uid = PlayerSettings.Instance.PlayerUID;
            // The stand-in refuses a join without a player id.
            PlayerSettings.Instance.PlayerUID = null;
            try
            {
                using (TestWorld.StartServer())
                {
                    PressStart();
                    // The description of error code 1 is the text the modal must show.
                    var error = ErrorCodeUtil.GetDescription(1);
                    Assert.True(EngineHost.RunUntil(() => ModalPanel.Instance().question.text == error, 20));
                    Assert.False(_joined);
                    // After the refused join, the client's peer is no longer running.
                    Assert.NotEqual(NetPeerStatus.Running, NetworkManager.Instance.Client.NetClient.Status);
                }
            }
            finally
            {
                PlayerSettings.Instance.PlayerUID = uid;
            }
        }

        [Fact]
        public void TheJoystickMovesTheHeroThroughTheServer()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                var hero = EnterBattle();
                var joystick = GameObject.Find("BattleCanvas/MoveJoystick").GetComponent<ETCJoystick>();
                // onMoveStart comes first, then a direction; each onMove call steers until the
                // next one.
                joystick.onMoveStart.Invoke();
                joystick.onMove.Invoke(Vector2.up);
                Assert.True(EngineHost.RunUntil(() => hero.transform.position.y > 1, 10));
                // Precision 1 compares x with 0 to one decimal place, so moving up must leave x
                // near 0.
                Assert.Equal(0, hero.transform.position.x, 1);
                joystick.onMove.Invoke(Vector2.right);
                Assert.True(EngineHost.RunUntil(() => hero.transform.position.x > 1, 10));
                joystick.onMoveEnd.Invoke();
                // After the stop, the world runs 0.5 for the last moves to settle, then 0.3 more
                // in which the position must not change.
                EngineHost.RunFor(0.5f);
                var stopped = hero.transform.position;
                EngineHost.RunFor(0.3f);
                Assert.Equal(stopped, hero.transform.position);
            }
        }

        /// <summary>Another player on the stand-in: connects and asks for its hero, as a client does.</summary>
        private static NetClient Rival(string playerId)
        {
            var settings = TestWorld.ServerSettings();
            // Lidgren rejects a peer whose application identifier differs from the server's, so
            // the rival uses "game" as the client does.
            var rival = new NetClient(new NetPeerConfiguration("game"));
            rival.Start();
            rival.Connect(new IPEndPoint(IPAddress.Parse(settings.GameHost), settings.GamePort));
            // Waits until connected before sending, since the message goes over the server
            // connection.
            Assert.True(EngineHost.RunUntil(() => rival.ServerConnection != null && rival.ServerConnection.Status == NetConnectionStatus.Connected, 5));
            // Builds an AddPlayerRequest the way the client does: the player id, plus a
            // PlayerCreateInfo written with a BinaryWriter into ExtraData.
            var message = new NetMessage((int)NetCommand.AddPlayerRequest);
            var request = message.CreateMessage<NetAddPlayerReq>();
            request.PlayerId = playerId;
            var info = new BinaryWriter(new MemoryStream());
            // The name is "Player " plus the id, which the rank list later shows as "Player
            // rival".
            new PlayerCreateInfo { Name = "Player " + playerId }.OnSerialize(info);
            request.ExtraData = ((MemoryStream)info.BaseStream).ToArray();
            var outgoing = rival.CreateMessage();
            message.ToMessage(outgoing);
            // ReliableOrdered makes the request arrive, and in order with any later messages.
            rival.SendMessage(outgoing, NetDeliveryMethod.ReliableOrdered);
            return rival;
        }

        [Fact]
        public void AnotherPlayersHeroAppearsAndFasterRushesTheOwnOne()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer())
            {
                var hero = EnterBattle();
                var rival = Rival("rival");
                // The rival's hero appears on this client under its player id.
                Assert.True(EngineHost.RunUntil(() => HeroManager.Instance.GetHero("rival") != null, 10));
                var other = (HeroNetController)HeroManager.Instance.GetHero("rival");
                Assert.False(other.IsPlayer);
                // Each hero has its own state machine, so a state change in one does not show in
                // the other.
                Assert.NotSame(hero.MyStateMachine, other.MyStateMachine);
                // Waits for MoveState so that the rush can be seen as a change away from it and
                // back again.
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.MoveState, 5));
                GameObject.Find("BattleCanvas/FasterPanel/Button").GetComponent<Button>().onClick.Invoke();
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.RushState, 5));
                // Only the hero whose button was pressed rushes.
                Assert.NotEqual(HeroState.RushState, other.MyStateMachine.CurrentState);
                Assert.True(EngineHost.RunUntil(() => hero.MyStateMachine.CurrentState == HeroState.MoveState, 5));
                rival.Shutdown("done");
            }
        }

        [Fact]
        public void TheRankWindowAndTheBattleListShowTheServersRanks()
        {
            TestWorld.Reset();
            // BattleSeconds 3 makes the battle end on its own, so BackToLogin can reach the end
            // window.
            using (TestWorld.StartServer(TestWorld.ServerSettings(s => s.BattleSeconds = 3)))
            {
                // The rival joins before the player, so the rank panel holds two rows.
                var rival = Rival("rival");
                var hero = EnterBattle();
                var list = GameObject.Find("BattleCanvas/RankPanel").transform;
                Assert.True(EngineHost.RunUntil(() => list.childCount == 2, 5));
                // The player's own rank line names the hero.
                Assert.Contains(hero.HeroObject.Name, GameObject.Find("BattleCanvas/RankSelfText").GetComponent<Text>().text);
                // One point puts the player above the rival.
                GameObject.Find("BattleCanvas/FasterPanel/Button").GetComponent<Button>().onClick.Invoke();
                // Once the battle has ended and the login page is back, its rank button opens the
                // rank window.
                BackToLogin().transform.Find("Panel/RankButton").GetComponent<Button>().onClick.Invoke();
                // The null-conditional keeps the wait going until the window exists and lists two
                // rows.
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<RankWindowController>()?.Content.childCount == 2, 10));
                var window = Object.FindObjectOfType<RankWindowController>();
                var rows = window.Content.GetComponentsInChildren<DailyRankItemController>();
                // The player with 1 star from the rush comes first, then the rival with 0.
                Assert.Equal(new[] { (PlayerSettings.Instance.Name, "1"), ("Player rival", "0") },
                    rows.Select(r => (r.Name.text, r.StarNum.text)));
                // The Self and Other colors must differ, and they mark the player's row and the
                // rival's row in that order.
                Assert.NotEqual(window.Self, window.Other);
                Assert.Equal(new[] { window.Self, window.Other }, rows.Select(r => r.GetComponent<Image>().color));
                rival.Shutdown("done");
            }
        }

        [Fact]
        public void TheGameFinishGrantsTheRewardsAndGoesBackToTheLogin()
        {
            TestWorld.Reset();
            // BattleSeconds 2 ends the battle quickly, so the end window appears.
            using (TestWorld.StartServer(TestWorld.ServerSettings(s => s.BattleSeconds = 2)))
            {
                var hero = EnterBattle();
                // Waits for the battle to start before pressing the rush.
                Assert.True(EngineHost.RunUntil(() => BattleStatsManager.Instance.BattleStarted, 5));
                // One point for the skill: 10 coins, on top of 100 for the first rank.
                GameObject.Find("BattleCanvas/FasterPanel/Button").GetComponent<Button>().onClick.Invoke();
                var gold = PlayerSettings.Instance.Gold;
                var games = PlayerSettings.Instance.GameFinishCount;
                Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<GameFinishManager>() != null, 10));
                var finish = Object.FindObjectOfType<GameFinishManager>();
                // The finish count has already gone up when the end window appears, before the
                // rank is shown.
                Assert.Equal(games + 1, PlayerSettings.Instance.GameFinishCount);
                // The window's Animator calls these as the rank and the score are shown.
                finish.OnShowRank();
                finish.OnShowScoreEnd();
                // 100 for the first rank plus 10 for the one point gives 110 more gold, checked in
                // memory and then on disk.
                Assert.Equal(gold + 110, PlayerSettings.Instance.Gold);
                var saved = JsonConvert.DeserializeObject<PlayerSettings>(FileHelper.ReadFile(GameSettings.DataSavePath + "PlayerData.dat", true));
                Assert.Equal(gold + 110, saved.Gold);
                // Leaves the end window so the flow ends back at the login page.
                BackToLogin();
            }
        }

        /// <summary>The end window's back button, and its closing animation's end as the Animator calls it.</summary>
        private static LoginPageController BackToLogin()
        {
            // The end window appears once the server's battle time runs out.
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<GameFinishManager>() != null, 10));
            var finish = Object.FindObjectOfType<GameFinishManager>();
            finish.BackButton.onClick.Invoke();
            // One frame lets the back press take effect before the animation's end is called.
            EngineHost.Frame();
            // Called directly because the end of the closing animation is what moves on to the
            // login page.
            finish.OnWindowAnimationEnd();
            Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<LoginPageController>() != null, 10));
            return Object.FindObjectOfType<LoginPageController>();
        }

        [Fact]
        public void ANewPlayersFirstBattleRunsTheRookieGuideToItsEnd()
        {
            TestWorld.Reset();
            using (TestWorld.StartServer(TestWorld.ServerSettings(s => s.BattleSeconds = 2)))
            {
                var hero = EnterBattle(newPlayer: true);
                var guide = RookieGuideController.Instance;
                // The guide tracks the player's own hero.
                Assert.Same(hero, guide.PlayerController);
                // The first page's close button shows the way to the first target.
                guide.CloseButton.onClick.Invoke();
                // Closing the first page hides the guide canvas, and the first target is shown.
                Assert.False(guide.GuideCanvas.gameObject.activeSelf);
                // Walks to the first target.
                Follow(guide, hero);
                var throwButton = GameObject.Find("BattleCanvas/ThrowPanel/Button").GetComponent<Button>();
                // Three rounds: walk to the next target, which leaves the hero in CatchState,
                // throw, then walk to the target after that.
                for (var star = 0; star < 3; star++)
                {
                    Follow(guide, hero);
                    Assert.Equal(HeroState.CatchState, hero.MyStateMachine.CurrentState);
                    throwButton.onClick.Invoke();
                    Follow(guide, hero);
                }
                // The question box, then the enemy: the mask, the game paused, the guide's page.
                Follow(guide, hero);
                Assert.True(EngineHost.RunUntil(() => guide.MaskPanel.activeSelf, 10));
                Assert.True(EngineHost.RunUntil(() => guide.GuideCanvas.gameObject.activeSelf, 10));
                var joystick = GameObject.Find("BattleCanvas/MoveJoystick").GetComponent<ETCJoystick>();
                // With the game paused, pushing right for 0.5 must leave x unchanged to one
                // decimal place.
                var paused = hero.transform.position;
                joystick.onMove.Invoke(Vector2.right);
                EngineHost.RunFor(0.5f);
                Assert.Equal(paused.x, hero.transform.position.x, 1);
                joystick.onMoveEnd.Invoke();

                // Closing the last page ends the guide, clears its instance, and saves GuideFinish
                // as true.
                guide.CloseButton.onClick.Invoke();
                Assert.Null(RookieGuideController.Instance);
                var saved = JsonConvert.DeserializeObject<PlayerSettings>(FileHelper.ReadFile(GameSettings.DataSavePath + "PlayerData.dat", true));
                Assert.True(saved.GuideFinish);
                // Resumed, the game runs its time and finishes; the next battle has no guide.
                EnterBattle(BackToLogin());
                Assert.Null(Object.FindObjectOfType<RookieGuideController>());
            }
        }

        /// <summary>Steers the hero with the joystick to the guide's target until the guide takes the step and hides it.</summary>
        private static void Follow(RookieGuideController guide, HeroNetController hero)
        {
            var joystick = GameObject.Find("BattleCanvas/MoveJoystick").GetComponent<ETCJoystick>();
            // The guide shows its target when it expects the next step.
            Assert.True(EngineHost.RunUntil(() => guide.TargetPoint.activeSelf, 10));
            Assert.True(EngineHost.RunUntil(() =>
            {
                // Every frame re-aims the joystick along the unit vector from the hero to the
                // target; the Vector2 cast drops z.
                joystick.onMove.Invoke(((Vector2)(guide.TargetPoint.transform.position - hero.transform.position)).normalized);
                return !guide.TargetPoint.activeSelf;
            }, 10));
            // Stops the hero once the guide has hidden the target.
            joystick.onMoveEnd.Invoke();
        }
    }
}
