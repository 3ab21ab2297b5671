/// <summary>
/// The server sends a buff's type as a plain int (BuffObjectProto.Type), cast straight to this
/// enum, so the numbers are the wire values. BuffPanelController shows an icon for every type from
/// SlowDownBuff to PowerArmorBuff, so that block stays contiguous; the types before it get no icon
/// from the range test.
/// </summary>
public enum BuffType
{
    SpeedUpBuff = 1,
    SpeedDownBuff = 2,
    SelfSpeedUpBuff = 3,
    WeightBuff = 4,
    AutoHpGenBuff = 5,
    Shield = 6,
    ChangeCameraSize = 7,
    SlowDownBuff = 8,
    DizzyBuff = 9,
    AttackUpBuff = 10,
    FireBuff = 11,
    AttractBuff = 12,
    ExpBuff = 13,
    DefendOnceBuff = 14,
    InvisibleBuff = 15,
    OptocusBuff = 16,
    FreezBuff = 17,
    LockSkillBuff = 18,
    CrossingBuff = 19,
    PowerArmorBuff = 20
}
