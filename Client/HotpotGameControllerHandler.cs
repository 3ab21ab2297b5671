/*
 * Drives the battle countdown on the client. The server sends the time left, either in the initial
 * serialized state or through SetGameInfo, and it is stored as a finish moment on the
 * realtimeSinceStartup clock. Once the battle has started, Update recomputes the time left about
 * once a second. It writes minutes and seconds to the GameTime text and feeds the last ten seconds
 * to the end counter. A game-finish message ends the battle and opens the end window once, while
 * value updates are only logged.
 */
using System;
using System.IO;
using GameServer.ServerGameEngine.Network;
using GameServer.ServerGameEngine.Network.Client;
using MeltaLin.Protocol;
using UnityEngine;
using UnityEngine.UI;

public class HotpotGameControllerHandler : LidgrenNetworkBehaviour
{
    private Text _gameTimeText;
    private BattleEndTimeCounter _endTimeCounter;
    private UIBinder _uiBinder;
    /// <summary>
    /// Whole seconds on the realtimeSinceStartup clock at which the game ends.
    /// </summary>
    private int _finishTime;
    /// <summary>
    /// Starts at 0, so the first check runs on the first frame after the battle starts; after that
    /// it counts down from one second.
    /// </summary>
    private float _interval;

    // Use this for initialization
    void Start()
    {
        // Needs a GameObject named UIBinder in the scene with bound entries GameTime and
        // EndTimeCounter, which CheckRoutine writes to later.
        _uiBinder = GameObject.Find("UIBinder").GetComponent<UIBinder>();
        _gameTimeText = _uiBinder.GetBindedUI("GameTime") as Text;
        _endTimeCounter = _uiBinder.GetBindedUI("EndTimeCounter") as BattleEndTimeCounter;
    }
	
    // Update is called once per frame
    void Update()
    {
        if (BattleStatsManager.Instance != null && BattleStatsManager.Instance.BattleStarted)
        {
            _interval -= Time.deltaTime;
            if (_interval <= 0)
            {
                CheckRoutine();
                _interval = 1f;
            }
        }
    }
    
    public void SetGameInfo(GameInfoRsp gameInfo)
    {
        // LeftTime 90 at realtimeSinceStartup 12.4 gives (int)102.4 = 102.
        _finishTime = (int)(gameInfo.LeftTime + Time.realtimeSinceStartup);
    }

    private void CheckRoutine()
    {
        // Truncating the current time makes leftTime drop once per whole second. For example, 102
        // - 12 = 90 shows 1:30, and 65 seconds shows 1:05.
        var leftTime = _finishTime - (int)(Time.realtimeSinceStartup);
        if (leftTime <= 0)
        {
            _gameTimeText.text = "--";
            leftTime = 0;
        }
        else
        {
            var min = leftTime/60;
            var seconds = leftTime%60;
            _gameTimeText.text = string.Format("{0}:{1:00}", min, seconds);
        }
        // Because leftTime is clamped to 0, the counter receives each value from 10 down to 0 and
        // keeps receiving 0 after time has run out.
        if (leftTime <= 10 && leftTime >= 0)
            _endTimeCounter.OnValueChanged(leftTime);
    }
    public event Action<GameFinishRsp> OnGameFinishEvent; 

    #region network handler
    protected override uint MyHandlerId()
    {
        return (uint)HandlerId.HandlerControll;
    }

    public override void OnDeserialize(BinaryReader reader, bool init)
    {
        var leftTime = reader.ReadInt32(); // this time
        // Passes 300 minus the seconds left, so 120 seconds left gives 180.
        BattleStatsManager.Instance.UpdateGameDate(300 - leftTime);
        _finishTime = (int)(leftTime + Time.realtimeSinceStartup);
    }

    [Message((int)ControllerMsg.EGameFinishRsp, typeof(GameFinishRsp))]
    private void OnReceiveGameFinish(NetMessage message)
    {
        var rsp = message.GetMessage<GameFinishRsp>();
        // An empty result list is dropped. The BattleStarted check makes only the first finish
        // message open the end window, because later ones find it false.
        if (rsp.InfoList.Count == 0)
        {
            return;
        }
        
        if (BattleStatsManager.Instance.BattleStarted)
        {
            BattleStatsManager.Instance.BattleStarted = false;
            WindowManager.Instance.OpenWindow("BattleNetEndWindow", null, null, rsp);
        }
    }

    [Message((int)SyncMessage.EGameMessageUpdateValue, typeof(GameUpdateValueMsg))]
    void OnReceiveUpdateValue(NetMessage message)
    {
        var msg = message.GetMessage<GameUpdateValueMsg>();
        foreach (var kv in msg.KVList)
        {
            OnUpdateKeyValue(kv);
        }
    }

    void OnUpdateKeyValue(ProtoKeyValue kv)
    {
        // Only KeyHappiness is acted on, by logging; other keys are ignored without a message.
        var keyType = (MeltaLinServer.GameLogic.Settings.CustomKeyType)kv.Key;
        switch (keyType)
        {
            case MeltaLinServer.GameLogic.Settings.CustomKeyType.KeyHappiness:
                Logger.LogFormat("update happiness, {0}", kv.Value);
                break;
        }
    }

    #endregion
}
