/*
 * Drives a test login: Awake sets up logging, the network and the settings, then listens for
 * connection events and registers a handler for command 4096. Once the connection reports
 * Connected, it sends a join request with a freshly generated player id; the reply on the same
 * command triggers an add-player request for that id.
 */
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using Lidgren.Network;
using UnityEngine;

public class LoginTest : MonoBehaviour {
    private const int CmdJoinGameReq = 4096;

    private LidgrenClient _client;
    public bool NeedLog;
    public string PlayerId;
    private void Awake() {
        Logger.EnableLog = NeedLog;
        Assets.Code.Control.NetworkManager.Instance.InitNetwork();

        Assets.Code.Settings.GameSettings.InitSettings();

        _client = Assets.Code.Control.NetworkManager.Instance.Client;
        _client.OnNetworkConnectionEvent += OnNetworkConnectionEvent;

        _client.RegisterMessage(CmdJoinGameReq, OnJoinGame);
    }

    private void Start() {

    }

    private void Update() {
        
    }

    private void SendJoinGameMessage() {
        var netMessage = new NetMessage(CmdJoinGameReq, null);
        var message = netMessage.CreateMessage<JoinGameReq>();
        // A new GUID on each send replaces any PlayerId set in the inspector.
        PlayerId = System.Guid.NewGuid().ToString();
        _client.PlayerId = PlayerId;
        message.PlayerId = PlayerId;

        _client.SendNetMessage(netMessage);
        Logger.LogFormat("Send Join reply message");
    }

    private void OnJoinGame(NetMessage msg) {
        Logger.LogFormat("Got Join reply message");

        SendAddPlayer();
    }

    private void SendAddPlayer() {
        // PlayerId is passed as both of the first two arguments.
        _client.SendAddPlayer(PlayerId, PlayerId, null);
    }


    void OnNetworkConnectionEvent(NetConnection conn) {
        if (conn.Status == NetConnectionStatus.Connected) {
            SendJoinGameMessage();
        }
    }
}
