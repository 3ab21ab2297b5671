namespace Assets.Code.Models
{
    /// <summary>
    /// 形状属性的类型
    /// </summary>
    public enum ShapeAttributeType
    {
        /// <summary>
        /// 生命值
        /// </summary>
        HP = 1,
        /// <summary>
        /// 力量
        /// </summary>
        STR = 2,
        /// <summary>
        /// 速度
        /// </summary>
        SPD = 3,
        /// <summary>
        /// 主动技能
        /// </summary>
        SKL1 = 4,
        /// <summary>
        /// 被动技能
        /// </summary>
        SKL2 = 5,
        /// <summary>
        /// 投掷距离
        /// </summary>
        DIST = 6,
        /// <summary>
        /// 物体操作速度
        /// </summary>
        OBJSPD = 7,

        /// <summary>
        /// 生命回复
        /// </summary>
        HP_RECOVER = 8,

        /// <summary>
        /// 导弹额外伤害百分比
        /// </summary>
        MISSILE_EXTRA_DAMAGE = 9,

        /// <summary>
        /// 金币额外倍率
        /// </summary>
        COIN_EXTRA_PERCENT = 10,

        /// <summary>
        /// 炸弹额外伤害比例
        /// </summary>
        BOMB_EXTRA_DAMAGE = 11,

        /// <summary>
        /// 能量护盾额外时间比例
        /// </summary>
        SHIELD_EXTRA_TIME_PERCENT = 12,

        /// <summary>
        /// 视野缩放
        /// </summary>
        VIEW_SIZE_SCALE = 13,

        /// <summary>
        /// 黑洞额外吸力比例
        /// </summary>
        BLACKHOLE_EXTRA_FORCE_PERCENT = 14,

        /// <summary>
        /// 炎爆额外眩晕时间比例
        /// </summary>
        FIREBALL_EXTRA_TIME_PERCENT = 15,

        /// <summary>
        /// 冻结额外眩晕时间比例
        /// </summary>
        ICEBLOCK_EXTRA_TIME_PERCENT = 16,

        /// <summary>
        /// 免疫冰冻炸弹
        /// </summary>
        IMMUNE_TO_ICEBLOCK = 17,

        /// <summary>
        /// 免疫火球炸弹
        /// </summary>
        IMMUNE_TO_FIREBALL = 18,

        /// <summary>
        /// 免疫锁技能
        /// </summary>
        IMMUNE_TO_LOCKSKILL = 19,

        /// <summary>
        /// 免疫黑洞
        /// </summary>
        IMMUNE_TO_BLACKHOLE = 20,
    }
}
