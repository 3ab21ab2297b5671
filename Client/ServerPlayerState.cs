/// <summary>
/// Enumerates server player state values as powers of two, from one to thirty-two, plus None.
/// </summary>
public enum ServerPlayerState
{
    None = 0,

    ///0-玩家死亡状态。
    PlayerDie = 1,
    ///2-玩家灭绝法术无敌状态
    PlayerInvulnerable = 4,
    PlayerFaster = 8,
    PlayerBigger = 16,
    ///-1-玩家防护失败，变回原型后的Idle状态下伴随着硬直显示的等待状态
    PlayerDizzy = 32
}
