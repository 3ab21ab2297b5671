using UnityEngine;

/// <summary>
/// Bits combine; no member has value 2 or zero.
/// </summary>
[System.Flags]
public enum PlayerState
{
    PlayerALive = 1,
    PlayerInvulnerable = 4,
    PlayerFaster = 8,
    PlayerBigger = 16,
    //2-player get into dizzy state after defence success
    PlayerDizzy = 32
}
