using MeltaLin.Protocol;

namespace Assets.Code.Control
{
    /// <summary>
    /// Commands of the hero handler (PlayerHandlerId.PlayerMessageHandlerId), by meaning the
    /// MeltaLin.Protocol.Command numbers the server uses.
    /// </summary>
    public enum CS_SERVCIE_HERO_CMD
    {
        CS_SERVCIE_HERO_CMD_DIR_REQ = (int)Command.DirJoystickChange,
        // Death message, carrying the respawn position.
        CS_SERVCIE_HERO_CMD_RESPAWN_RESP = (int)Command.PlayerDrop,
        // Sent by the server when the hero is back.
        CS_SERVICE_HERO_CMD_RESPAWN = (int)Command.PlayerRespawn,
        // Sent by the client to respawn at once.
        CS_SERVCIE_HERO_CMD_RESPAWN = (int)Command.RespawnImmediate,
        CS_SERVCIE_HERO_CMD_GAME_INFO_REQ = (int)Command.GetGameInfo,
        CS_SERVCIE_HERO_CMD_UPDATE_VALUE = (int)Command.GameUpdateValue,
        CS_SERVCIE_HERO_CMD_CHAT_REQ = (int)Command.PlayerChat,
        CS_SERVICE_HERO_CMD_STOP_RESPAWN = (int)Command.StopRespawn,
        CS_SERVCIE_HERO_CMD_PING = (int)Command.Ping,
        CS_SERVICE_HERO_CMD_SCORE_SYNC = (int)Command.UpdateScore,
        CS_SERVICE_HERO_CMD_UPGRADE = (int)Command.GetUpgradeInfo,
        CS_SERVICE_HERO_CMD_CHOOSE_UPGRADE = (int)Command.ChooseUpgrade,
        CS_SERVICE_HERO_CMD_TRANSPORT = (int)Command.Transport,
        HERO_SERVICE_CMD_GUIDE = (int)Command.GuideLevelEvent,
        CS_SERVCIE_HERO_CMD_SKILL_USE_REQ = (int)Command.PlayerSkillUse,
        CS_SERVCIE_HERO_CMD_SKILL_INFO_LIST_REQ = (int)Command.SkillInfo,
        CS_SERVCIE_HERO_CMD_USERUNT_SKILL = (int)Command.UseRuneSkill,
        CS_SERVCIE_HERO_CMD_UPDATERUNT_SKILL_LIST = (int)Command.UpdateRuneSkill,
        CS_SERVICE_HERO_CMD_BUFF_APPLY = (int)Command.PlayerBuffApply,
    }
}
