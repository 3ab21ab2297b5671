/*
 * Manages the client's network links to the game server and to a rank service. A static
 * constructor registers protobuf message types before any instance exists, and Awake publishes the
 * first instance as Instance. SetCurrentServer copies a server's domain and port into Host and
 * Port. InitNetwork resolves those to start the connected LidgrenClient, while SendGetPlayerRank
 * sends unconnected rank queries through ClientForRank, which Update polls each frame. Server
 * lists come from a JSON config and Ping measures lag per server as a coroutine; a disconnect
 * during a battle raises BattleRoomQuit and returns the player to the login window.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GameServer.Network.Protocol;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using MeltaLin.Protocol.RankServer;
using Lidgren.Network;
using Newtonsoft.Json;
using ProtoBuf.Meta;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Code.Control
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Instance { get; private set; }

        /// <summary>
        /// Raised from OnPingMessage with the ClientTimeMs carried by the incoming ping message;
        /// SendPing fills that field from Time.time in milliseconds.
        /// </summary>
        public event System.Action<int> OnPingEvent;

        /// <summary>
        /// Raised by OnGetRankCallBack with each decoded rank list, before its entries are logged.
        /// </summary>
        public event System.Action<RankListRsp> OnGlobalRankListUpdate;

        private static void RegisterMessageType(Command cmd, System.Type type)
        {
            // Binds a command id to the protobuf type used to decode its payload, using the
            // serializer from ProtobufConvert.
            NetMessage.RegisterMessageType((int)cmd, type, Assets.Code.Network.ProtobufConvert.GetProtoSerializer());
        }

        static NetworkManager()
        {
            // Runs once before the class is first used, so the serializer and these three response
            // types are registered before any client sends or receives.
            NetMessage.UserSerializer = Assets.Code.Network.ProtobufConvert.GetProtoSerializer();
            RegisterMessageType(Command.CmdJoinGameRsp, typeof(JoinGameRsp));
            RegisterMessageType(Command.CmdPingMessage, typeof(PingMessage));
            RegisterMessageType(Command.CmdGetRankListRsp, typeof(RankListRsp));
        }

        public LidgrenClient Client;

        /// <summary>
        /// Overwritten by SetCurrentServer and read by InitNetwork and SendGetPlayerRank, which
        /// both resolve it again on every call.
        /// </summary>
        public string Host = "localcomputer.milaren.example";

        public int Port = 12345;

        public string ApplicationId = "game";

        /// <summary>
        /// Holds the result of the last GetAddress call made by InitNetwork or SendGetPlayerRank,
        /// and is passed to the peer configuration in InitNetwork.
        /// </summary>
        public bool IsIpv6 = false;

        public BattleNetworkState State;

        public NetworkServer CurrentServer = null;

        /// <summary>
        /// Separate peer for rank queries, which are sent as unconnected data so no connection to
        /// the rank endpoint is kept.
        /// </summary>
        public LidgrenCallbackClient ClientForRank = new LidgrenCallbackClient();

        [System.NonSerialized]
        public string ServerConfigURL = @"https://singapore.milaren.example/meltalin/serverconfig.json";

        /// <summary>
        /// Server groups keyed by group name; LoadServerListConfig replaces the whole dictionary.
        /// </summary>
        private Dictionary<string, List<NetworkServer>> _serverList = new Dictionary<string, List<NetworkServer>>();
        private ModalPanel _modalPanel;

        /// <summary>
        /// Call before InitNetwork or SendGetPlayerRank, since both read Host and Port rather than
        /// CurrentServer.
        /// </summary>
        public void SetCurrentServer(NetworkServer server)
        {
            CurrentServer = server;
            Host = server.Domain;
            Port = server.Port;
        }

        /// <summary>
        /// The first instance becomes Instance; any later one only logs a warning and stays alive
        /// without being the singleton.
        /// </summary>
        void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                Logger.LogWarning("Network manager is created");
            }
        }

        private void Start()
        {
            // Unconnected data must be enabled because rank replies arrive through
            // SendUnconnectedAndWaitCallBack without a connection.
            var config = new NetPeerConfiguration("RankServer");
            config.EnableMessageType(NetIncomingMessageType.UnconnectedData);
            ClientForRank.Init(config);
            // With callback-thread polling off, incoming rank messages are handled only by the
            // PollMessage call in Update, on Unity's main thread.
            ClientForRank.AutoPollMessageInCallbackThread = false;
        }

        private void Update()
        {
            // Rank callbacks depend on this per-frame poll since automatic polling is disabled in
            // Start.
            ClientForRank.PollMessage(0);
        }

        public Dictionary<string, List<NetworkServer>> GetNetworkServerList(bool needUpdate = false)
        {
            // With needUpdate the list is reloaded from ServerConfig.json first; otherwise the
            // last loaded list is returned as is.
            if (needUpdate)
            {
                string content = Assets.Code.Settings.GameSettings.ReadFileInPersistentOrDefault("ServerConfig.json");
                LoadServerListConfig(content);
            }
            return _serverList;
        }
        
        public void LoadServerListConfig(string content)
        {
            Logger.Log("ServerConfig:" + content);
            // Replaces the previous list, so servers absent from the new content are dropped.
            _serverList = JsonConvert.DeserializeObject<Dictionary<string, List<NetworkServer>>>(content);
            // Ids run across all groups in enumeration order instead of restarting per group:
            // group A with two servers and group B with one give ids 0, 1, 2, and each server's
            // Group is set to its key.
            int id = 0;
            foreach (var kvp in _serverList)
            {
                foreach (var server in kvp.Value)
                {
                    server.Group = kvp.Key;
                    server.Id = id++;
                }
            }
        }

        /// <summary>
        /// Coroutine that yields null each frame until Unity's Ping completes, then stores the lag
        /// in milliseconds on the server, notifies its listeners and yields the time as its last
        /// value.
        /// </summary>
        public IEnumerator Ping(NetworkServer server)
        {
            bool isIpv6 = false;
            // GetAddress may block on a DNS lookup; the isIpv6 result is not used here.
            var address = GetAddress(server.Domain, out isIpv6);
            Logger.Log("Ping server" + server.Domain + ":" + address);
            var ping = new Ping(address.ToString());
            var startTime = Time.time;
            while (!ping.isDone)
            {
                // The 60-second limit is measured in Time.time, so in scaled game time; a
                // timed-out server gets Lag -1 and the coroutine ends without yielding a time.
                if (Time.time - startTime > 60)
                {
                    Logger.LogFormat("Ping server failed, [{0}]-[{1}]", server.Domain, address);
                    server.Lag = -1;
                    server.NotifyValueUpdate();
                    yield break;
                }
                yield return null;
            }
            server.Lag = ping.time;
            server.NotifyValueUpdate();
            yield return ping.time;
        }

        /// <summary>
        /// A literal IP is returned unchanged with isIpv6 false. For a host name the first IPv6
        /// address from the DNS lookup wins and sets isIpv6 true; if there is none, the address
        /// from NetUtility.Resolve is kept.
        /// </summary>
        public System.Net.IPAddress GetAddress(string host, out bool isIpv6)
        {
            isIpv6 = false;
            System.Net.IPAddress address;
            if (!System.Net.IPAddress.TryParse(host, out address))
            {
                var ips = System.Net.Dns.GetHostEntry(host).AddressList;
                address = NetUtility.Resolve(host);
                for (var i = 0; i < ips.Length; i++)
                {
                    Logger.Log("Address:" + ips[i]);
                    if (ips[i].AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                    {
                        address = ips[i];
                        isIpv6 = true;
                        break;
                    }
                }
            }
            return address;
        }

        /// <summary>
        /// Resolves Host, builds a peer configuration for ApplicationId and the detected address
        /// family, starts Client toward Host:Port and sets State to Init.
        /// </summary>
        public void InitNetwork()
        {
            var address = GetAddress(Host, out IsIpv6);
            Logger.Log("FINALE IPADDRESS:" + address + " is IPv6" + IsIpv6);

            var config = new NetPeerConfiguration(ApplicationId, IsIpv6);
            config.AutoFlushSendQueue = true;
            // The LidgrenClient component and its ping handler are created once; later calls reuse
            // them.
            if (Client == null)
            {
                Client = gameObject.AddComponent<LidgrenClient>();

                Client.RegisterMessage((int)Command.CmdPingMessage, OnPingMessage);
            }
            // Removing before adding keeps exactly one OnConnectionChanged subscription however
            // often InitNetwork runs.
            Client.OnNetworkConnectionEvent -= OnConnectionChanged;
            Client.OnNetworkConnectionEvent += OnConnectionChanged;
            Client.PrepareAndStart(new System.Net.IPEndPoint(address, Port), config);
            State = BattleNetworkState.Init;
        }

        public void OnConnectionChanged(NetConnection conn)
        {
            // Only Disconnected has an effect; every other status change is ignored.
            switch (conn.Status)
            {
                case NetConnectionStatus.Disconnected:
                    Logger.LogWarning("connection lost begin");
                    LostConnection();
                    break;
                case NetConnectionStatus.Connected:
                    break;
                default:
                    break;
            }
        }

        public void LostConnection()
        {
            // A loss outside a started battle is ignored, so no dialog appears on menus.
            if (BattleStatsManager.Instance == null || !BattleStatsManager.Instance.BattleStarted)
            {
                return;
            }
            Logger.LogWarning("connection lost");
            WaitingWindowController.CloseWaitingWindow();
            // SoundManager reacts to this event by clearing its sound cache and switching to BGM
            // 0.
            Assets.Code.Core.GlobalEvent.Instance.SendEvent("BattleRoomQuit", this);
            _modalPanel = ModalPanel.Instance();

            // The dialog's confirm button runs DoLostConnectionAction; State does not change until
            // the player confirms.
            _modalPanel.Choice(SmartLocalization.LanguageManager.Instance.GetTextValue("ModelChoiceTitle5"), DoLostConnectionAction, "Confirm", string.Empty);
        }

        void DoLostConnectionAction()
        {
            State = BattleNetworkState.LostConnection;
            // Order matters: a Single-mode load replaces the loaded scenes, so the top bar is
            // added afterwards in Additive mode.
            WindowManager.Instance.OpenWindow("LoginWindow", null, null, null, LoadSceneMode.Single);
            WindowManager.Instance.OpenWindow("TopBarWindow", null, null, null, LoadSceneMode.Additive);
        }

        public void ResetNetwork()
        {
            // No-op when InitNetwork has never created Client.
            if (Client != null)
            {
                Client.NetClient.Disconnect("offline");
            }
        }

        public void SendPing()
        {
            // Requires Client from InitNetwork; the message goes over its existing server
            // connection.
            var msg = new NetMessage((int)Command.CmdPingMessage, Client.ServerConnection);
            var sendMsg = msg.CreateMessage<MeltaLin.Protocol.PingMessage>();
            // Game time in milliseconds, truncated: Time.time 12.3456 gives 12345.
            sendMsg.ClientTimeMs = (int)(Time.time * 1000);
            // Stamps the creation time in DateTime ticks into the header's debug list, which
            // OnPingMessage prints.
            msg.Header.AddDebugTime("c_create", System.DateTime.Now.Ticks);
            Client.SendNetMessage(msg);
        }

        private void OnPingMessage(NetMessage msg)
        {
            PingMessage message = msg.GetMessage<PingMessage>();
            var sb = new StringBuilder();
            long prevTime = 0;
            // Ticks are 100 ns, so dividing by 10000 gives milliseconds. Each diff is taken
            // against the previous entry, and the first against 0: entries of 20,000,000 and
            // 20,150,000 ticks print 2000 and 2015, with diffs 2000 and 15.
            foreach (var debugTime in msg.Header.ProtoHeader.DebugTimeList)
            {
                sb.AppendFormat("{0,10}:{1,15}, diff:{2,5}ms\n", debugTime.Key, debugTime.Value / 10000, (debugTime.Value - prevTime) / 10000);
                prevTime = debugTime.Value;
            }
            Logger.Log(sb.ToString());
            if (OnPingEvent != null)
            {
                OnPingEvent.Invoke(message.ClientTimeMs);
            }
        }

        public void SendGetPlayerRank(int startIndex, int num)
        {
            // Resolves Host again on every call and overwrites IsIpv6, so the rank query goes to
            // the same host and port as the game server.
            var address = GetAddress(Host, out IsIpv6);
            // The request uses the CmdGetRankListRsp id, which is also the id registered for
            // decoding RankListRsp. It has no connection because it is sent unconnected.
            var msg = new NetMessage((int)Command.CmdGetRankListRsp, null);
            var sendMsg = msg.CreateMessage<MeltaLin.Protocol.RankServer.GetRankListReq>();
            sendMsg.StartIndex = startIndex;
            sendMsg.Num = num;
            sendMsg.PlayerId = Assets.Code.Settings.PlayerSettings.Instance.PlayerUID;
            var endpoint = new System.Net.IPEndPoint(address, Port);
            // OnGetRankCallBack runs when the reply or a result arrives, dispatched by the polling
            // in Update.
            ClientForRank.SendUnconnectedAndWaitCallBack(msg, endpoint, OnGetRankCallBack);
            Logger.LogFormat("Send and get player rank, server={0}, me={1}", endpoint, ClientForRank.Client.Socket.LocalEndPoint);
        }

        public void OnGetRankCallBack(NetMessage response, CallBackResult result, object reserve)
        {
            Logger.LogFormat("receive call back, reason={0}", result);
            // The payload is decoded whatever result value was logged above.
            var message = response.GetMessage<RankListRsp>();
            Logger.LogFormat("score list num={0}, do I have rank={1}", message.ScoreInfoList.Count, message.MyScoreInfo != null);
            if(OnGlobalRankListUpdate != null)
            {
                OnGlobalRankListUpdate.Invoke(message);
            }
            foreach (var scoreInfo in message.ScoreInfoList)
            {
                Logger.LogFormat("[{0}], name:{1}, star:{2}", scoreInfo.Rank, scoreInfo.PlayerName, scoreInfo.Score);
            }
            if(message.MyScoreInfo != null)
            {
                Logger.LogFormat("My rank={0}, star={1}", message.MyScoreInfo.Rank, message.MyScoreInfo.Score);
            }
        }
    }
}
