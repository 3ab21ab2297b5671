/*
 * A process-wide event bus. One static instance is created when the type initialises. Listeners
 * subscribe to OnEvent and get every event sent through SendEvent, identified by a string id
 * together with the sender and optional arguments. GlobalEventId holds the id strings, so
 * listeners must compare the id themselves to react only to the events they want.
 */
using UnityEngine;
using System;
namespace Assets.Code.Core
{
    public class GlobalEvent
    {
        /// <summary>
        /// Every handler receives every event, and the args value may be null because SendEvent
        /// defaults it.
        /// </summary>
        public event Action<string, System.Object, GlobalEventArgs> OnEvent;
        private static GlobalEvent _instance = new GlobalEvent();

        public static GlobalEvent Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// With no subscribers this does nothing; otherwise the handlers run synchronously on the
        /// caller's thread, in the order they subscribed.
        /// </summary>
        public void SendEvent(string eventId, System.Object sender, GlobalEventArgs args = null)
        {
            if (OnEvent != null)
            {
                OnEvent(eventId, sender, args);
            }
        }

    }

    /// <summary>
    /// Each value equals its member name. The const ids are copied into calling code at compile
    /// time, while the static readonly ones are read at run time.
    /// </summary>
    public static class GlobalEventId
    {
        public const string PlayerBecomeNo1 = "PlayerBecomeNo1";
        public const string CollectRune = "CollectRune";
        public const string MakeDamage = "MakeDamage";
        public const string ThrowItem = "ThrowItem";
        public const string HpChange = "HpChange";
        public const string BattleRoomEnter = "BattleRoomEnter";
        public const string BattleRoomLoaded = "BattleRoomLoaded";
        public const string BattleRoomQuit = "BattleRoomQuit";
        public const string BattleStart = "BattleStart";
        public const string BattlePlayerLoaded = "BattlePlayerLoaded";
        public const string BattleSceneLoaded = "BattleSceneLoaded";
        public const string BattleEnd = "BattleEnd";
        public const string WaitingWindowClosed = "WaitingWindowClosed";
        public static readonly string PlayerDie = "PlayerDie";
        public static readonly string PlayerRespawn = "PlayerRespawn";
        public static readonly string PlayerCollision = "PlayerCollision";
        public static readonly string PlayerEnterRoom = "PlayerEnterRoom";
        public static readonly string PlayerUseSkillFaster = "PlayerUseSkillFaster";
        public static readonly string PlayerUseSkillBigger = "PlayerUseSkillBigger";
        public static readonly string PlayerUseSkillThrow = "PlayerUseSkillThrow";
        public static readonly string PlayerKilling = "PlayerKilling";
        public static readonly string PlayerBeHit = "PlayerBeHit";
    }

}
