using System;
using Assets.Code.Core;
using UnityEngine;

/// <summary>
/// Counts of the local player in the current battle. It lives in the battle scene, so Instance is
/// null outside a battle.
/// </summary>
public class BattleStatsManager : MonoBehaviour
{
    public static BattleStatsManager Instance { get; private set; }

    /// <summary>
    /// Set by the "BattleStart" event of the local hero, cleared by the game finish.
    /// </summary>
    public bool BattleStarted;
    public bool NeedPlayAdsVideo;
    public int DeadCount;
    public int ManualRespownCount;
    public int Skill1Count;
    public int Skill2Count;
    public int Score;

    // Real time at which the game clock was zero.
    private DateTime _gameStartTime = DateTime.Now;

    void Awake()
    {
        Instance = this;
        GlobalEvent.Instance.OnEvent += OnGameEvent;
    }

    void OnDestroy()
    {
        GlobalEvent.Instance.OnEvent -= OnGameEvent;
        if (Instance == this)
        {
            Instance = null;
        }
    }

    private void OnGameEvent(string eventId, object sender, GlobalEventArgs args)
    {
        if (eventId == GlobalEventId.BattleStart)
        {
            BattleStarted = true;
        }
    }

    /// <summary>
    /// Sets the game clock to the seconds the game has run.
    /// </summary>
    public void UpdateGameDate(int seconds)
    {
        _gameStartTime = DateTime.Now.AddSeconds(-seconds);
    }

    /// <summary>
    /// The game clock as a date: DateTime.MinValue plus the time the game has run.
    /// </summary>
    public DateTime GetGameDate()
    {
        return DateTime.MinValue + (DateTime.Now - _gameStartTime);
    }
}
