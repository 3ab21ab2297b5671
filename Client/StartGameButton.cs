/*
 * Starts an online game from a button. The click resets game settings, creates the network client,
 * subscribes to its connection events, registers a handler for message id 4096, and swaps the top
 * bar for a waiting window. When the connection reports Connected, a join request with the
 * player's UID and mode is sent. The reply either sets the level, random seed and invulnerability
 * times and fires the onClick event, or tears everything down through OnError. Start shuts down
 * any client left over from an earlier session.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLinServer.Protocol;
using Assets.Code.Settings;
using Assets.Code.Control;
using SmartLocalization;
using Assets.Code.Core;


public class StartGameButton : MonoBehaviour
{
    /// <summary>
    /// The same id is used both for the join request and for registering its reply handler.
    /// </summary>
    private const int JoinGameMessageId = 4096;

    /// <summary>
    /// Fired only after a successful join reply, not when the button is pressed.
    /// </summary>
    public Button.ButtonClickedEvent onClick;

    public Button StartButton;

    private LidgrenClient _client;
    public string PlayerId;

    void Awake()
    { 
        if (StartButton == null)
        {
            StartButton = GetComponent<Button>();
        }
        StartButton.onClick.AddListener(() =>
        {
            GameSettings.InitSettings();
            OnStartGame();
        });
    }

    void Start()
    {
        if (NetworkManager.Instance.Client != null)
        {
            Logger.LogFormat("shut down old client");
            NetworkManager.Instance.Client.ShutDown();
        }
    }

    void OnDestroy()
    {
        // The client is read again from the manager so the handler is removed from the current
        // client.
        _client = NetworkManager.Instance.Client;
        if (_client != null)
        {
            _client.OnNetworkConnectionEvent -= OnNetworkConnectionEvent;
        }
    }

    void OnStartGame()
    {
        try
        {
            // Any exception while setting up the network is reported as a wrong server address.
            NetworkManager.Instance.InitNetwork();
            _client = NetworkManager.Instance.Client;
        }
        catch (Exception)
        {
            OnError((int)NetworkError.WrongServerIP);
            return;
        }
        // Removing before adding keeps the handler from being subscribed twice when the button is
        // pressed again on the same client.
        _client.OnNetworkConnectionEvent -= OnNetworkConnectionEvent;
        _client.OnNetworkConnectionEvent += OnNetworkConnectionEvent;
        _client.RegisterMessage(JoinGameMessageId, OnJoinGame);
        WindowManager.Instance.CloseWindow("TopBarWindow");
        WindowManager.Instance.OpenWindow("WaitingWindow");
        WaitingWindowController.DoNothingOnTimeout();
    }

    void SendJoinGameMessage()
    {
        var message = new NetMessage(JoinGameMessageId);
        var req = message.CreateMessage<MeltaLin.Protocol.JoinGameReq>();
        // A UID is generated on the first join and saved right away so later sessions reuse it.
        if (PlayerSettings.Instance.PlayerUID == string.Empty)
        {
            PlayerSettings.Instance.PlayerUID = Assets.Code.Utils.Utils.GenerateUID();
            PlayerSettings.Instance.SaveSettings();
        }
        PlayerId = PlayerSettings.Instance.PlayerUID;
        _client.PlayerId = PlayerId;
        req.PlayerId = PlayerId;
        // Guide mode is requested until the guide is finished.
        req.Mode = PlayerSettings.Instance.GuideFinish ? MeltaLin.Protocol.JoinGameReq.GameMode.Normal : MeltaLin.Protocol.JoinGameReq.GameMode.Guide;
        _client.SendNetMessage(message);
        Logger.LogFormat("Send Join reply message");
    }

    void OnError(int errCode)
    {
        // Undoes OnStartGame: shuts down the client, closes the waiting window, restores the top
        // bar, broadcasts the quit, then shows the localized error with a single OK that does
        // nothing.
        if (_client != null)
        {
            _client.ShutDown();
        }
        WaitingWindowController.CloseWaitingWindow();
        WindowManager.Instance.OpenWindow("TopBarWindow");
        GlobalEvent.Instance.SendEvent("BattleRoomQuit", this, null);
        var errorStr = MeltaLinServer.GameLogic.Settings.ErrorCodeUtil.GetDescription(errCode);
        ModalPanel.Instance().Choice(errorStr, () => { },
        LanguageManager.Instance.GetTextValue("OKButtonText"), string.Empty);

    }

    void OnJoinGame(NetMessage msg)
    {
        Logger.Log("Receive join game msg");
        var message = msg.GetMessage<MeltaLin.Protocol.JoinGameRsp>();
        if (message.ErrorCode != (int)NetworkError.Success)
        {
            OnError(message.ErrorCode);
            return;
        }
        GameController.Instance.LevelName = message.Info.LevelName;
        // The seed comes from GameId truncated to int, so every client given the same GameId gets
        // the same random sequence.
        GameController.GameRandom = new System.Random((int)(message.Info.GameId));
        GameController.GlobalInvulnerableTime = message.Info.InvulnerableTime;
        GameController.GlobalInvulnerableTimeAfterRespawn = message.Info.InvulnerableTimeAfterRespawn;

        // Invoked last, after the global game state it depends on is set.
        onClick.Invoke();
    }

    void OnNetworkConnectionEvent(Lidgren.Network.NetConnection conn)
    {
        // Other connection statuses are ignored here.
        if (conn.Status == Lidgren.Network.NetConnectionStatus.Connected)
        {
            SendJoinGameMessage();
        }

    }

}
