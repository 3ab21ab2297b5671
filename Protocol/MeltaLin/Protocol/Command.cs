/*
 * Defines the numeric command codes that tag messages between client, game server and rank server,
 * as a protobuf-net enum in which each attributed member carries a ProtoEnum attribute with its
 * own name and number. After the attributed members come alias members that reuse those numbers
 * under other names. An alias is defined by naming its target, so changing a target's number moves
 * every alias with it. Because aliases share numbers, a Command value keeps no record of which
 * name was used to set it.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace MeltaLin.Protocol
{
    /// <summary>
    /// 协议指令
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Command")]
    public enum Command
    {
        /// <summary>
        ///  加入游戏
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"JoinGame", Value = 4096)]
        JoinGame = 4096,
        /// <summary>
        /// 方向传感器变化
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"DirJoystickChange", Value = 4097)]
        DirJoystickChange = 4097,
        /// <summary>
        /// 玩家死亡
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PlayerDrop", Value = 4352)]
        PlayerDrop = 4352,
        /// <summary>
        /// 玩家复活
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PlayerRespawn", Value = 4353)]
        PlayerRespawn = 4353,
        /// <summary>
        /// 立即复活
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"RespawnImmediate", Value = 4354)]
        RespawnImmediate = 4354,
        /// <summary>
        /// 排行榜变化
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"RankListUpdate", Value = 4609)]
        RankListUpdate = 4609,
        /// <summary>
        /// 获得游戏信息（客户端=>服务器）
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GetGameInfo", Value = 4610)]
        GetGameInfo = 4610,
        /// <summary>
        /// 游戏结束
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GameFinish", Value = 4611)]
        GameFinish = 4611,
        /// <summary>
        /// 游戏更新数值（积分榜，救援情况变化等）
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GameUpdateValue", Value = 4612)]
        GameUpdateValue = 4612,
        /// <summary>
        /// 玩家聊天消息
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PlayerChat", Value = 4613)]
        PlayerChat = 4613,
        /// <summary>
        /// 玩家走到新手引导位置，暂停复活功能时会返回这个协议
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"StopRespawn", Value = 4614)]
        StopRespawn = 4614,
        /// <summary>
        /// 发送Ping 协议
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"Ping", Value = 4615)]
        Ping = 4615,
        /// <summary>
        /// 玩家分數更新
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UpdateScore", Value = 4616)]
        UpdateScore = 4616,
        /// <summary>
        /// 玩家升級
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"LevelUp", Value = 4617)]
        LevelUp = 4617,
        /// <summary>
        /// 获得升级的能力信息
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GetUpgradeInfo", Value = 4618)]
        GetUpgradeInfo = 4618,
        /// <summary>
        /// 选择升级项目
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ChooseUpgrade", Value = 4619)]
        ChooseUpgrade = 4619,
        /// <summary>
        /// 传送
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"Transport", Value = 4620)]
        Transport = 4620,
        /// <summary>
        /// 引导关卡事件
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GuideLevelEvent", Value = 4621)]
        GuideLevelEvent = 4621,
        /// <summary>
        /// 获得排行榜
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"GetRankList", Value = 4622)]
        GetRankList = 4622,
        /// <summary>
        /// 使用技能（客户端=>服务器）
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PlayerSkillUse", Value = 4865)]
        PlayerSkillUse = 4865,
        /// <summary>
        /// 技能信息变化（服务器=>客户端）
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"SkillInfo", Value = 4866)]
        SkillInfo = 4866,
        /// <summary>
        /// 使用符石技能
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UseRuneSkill", Value = 4867)]
        UseRuneSkill = 4867,
        /// <summary>
        /// 角色可使用的符石变化（后端动态变化）
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"UpdateRuneSkill", Value = 4868)]
        UpdateRuneSkill = 4868,
        /// <summary>
        /// Buff状态变化
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"PlayerBuffApply", Value = 5121)]
        PlayerBuffApply = 5121,
        /// <summary>
        /// 添加陷阱
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"AddTrap", Value = 5377)]
        AddTrap = 5377,
        /// <summary>
        /// 丢出的物品状态变化
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"ThrowingObjectChange", Value = 5633)]
        ThrowingObjectChange = 5633,
        /// <summary>
        /// 弹飞物体状态变化
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"BounceObjectBounce", Value = 5634)]
        BounceObjectBounce = 5634,
        /// <summary>
        /// InnerStart is the one attributed member without a summary. In hex the earlier codes run
        /// from 0x1000 (4096) to 0x1602 (5634), and this one and the next two start at 0x4000
        /// (16384). A new code needs a number not used here, since a repeat silently becomes
        /// another alias.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"InnerStart", Value = 16384)]
        InnerStart = 16384,
        /// <summary>
        /// GameServer更新排行榜分數
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"InnerUpdateScoreToRankServer", Value = 16385)]
        InnerUpdateScoreToRankServer = 16385,
        /// <summary>
        /// GameServer获得排行榜信息
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"InnerGetRankList", Value = 16386)]
        InnerGetRankList = 16386,
        // Other names of the same wire numbers: MyProtobufSerializer's and the client's.
        PlayerBaseinfoReq = JoinGame, CmdJoinGameRsp = JoinGame, PlayerUpgradesReq = DirJoystickChange,
        /// <summary>
        /// Each alias is an ordinary member holding its target's number, with no ProtoEnum
        /// attribute. A switch that lists both an alias and its target, such as
        /// PlayerConfigBuffsReq and PlayerDrop (both 4352), does not compile, because the two case
        /// labels are the same constant.
        /// </summary>
        PlayerConfigBuffsReq = PlayerDrop, PlayerTimerBuffsReq = PlayerRespawn,
        PlayerTimerDebuffsReq = RespawnImmediate, PlayerDebugInfoReq = RankListUpdate,
        PlayerSpawnTrapReq = GetGameInfo, PlayerSwitchSkillReq = GameFinish,
        PlayerProduceExpReq = GameUpdateValue, PlayerChooseUpgradeReq = PlayerChat,
        /// <summary>
        /// Ping, PlayerMonsterFoodReq and CmdPingMessage all equal 4615, so Enum.ToString on 4615
        /// may return any of the three names and cannot be relied on to pick one.
        /// </summary>
        PlayerCommonFoodReq = StopRespawn, PlayerMonsterFoodReq = Ping, CmdPingMessage = Ping,
        PlayerDropItemReq = UpdateScore, PlayerTeleportReq = LevelUp, PlayerBackDashReq = GetUpgradeInfo,
        PlayerStaticAreaReq = ChooseUpgrade, PlayerMeteorWarningReq = Transport,
        PlayerMeteorHitDamageReq = GuideLevelEvent, PlayerShotgunBulletAssemblyReq = GetRankList,
        /// <summary>
        /// GetRankList (4622) also has two aliases: PlayerShotgunBulletAssemblyReq on the line
        /// above and CmdGetRankListRsp here.
        /// </summary>
        CmdGetRankListRsp = GetRankList, PlayerSkillDecreaseCostReq = PlayerSkillUse,
        PlayerSkillReducedCDReq = SkillInfo, PlayerSkillMulShotReq = UseRuneSkill,
        PlayerSkillTryExplodeReq = UpdateRuneSkill, MonsterBaseinfoRsp = PlayerBuffApply,
        PlayerInfoRsp = AddTrap, PlayerMonFollowInfoRsp = ThrowingObjectChange,
        /// <summary>
        /// An alias's name need not match its target's: DirJoystickChangeReq equals InnerStart
        /// (16384), not DirJoystickChange (4097). Read the right-hand side rather than trusting a
        /// similar name.
        /// </summary>
        PlayerMonFollowAddExpRsp = BounceObjectBounce, DirJoystickChangeReq = InnerStart,
        /// <summary>
        /// This is the last member, so a new member appended without an explicit number would take
        /// the previous number plus one, 16386 + 1 = 16387, not a free number in its own group.
        /// Give each new member an explicit number and a ProtoEnum attribute with the same Value.
        /// </summary>
        GameUpdateValueMsg = InnerUpdateScoreToRankServer, GameFinishRsp = InnerGetRankList,
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
