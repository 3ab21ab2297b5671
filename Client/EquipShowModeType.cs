/// <summary>
/// CheckType is zero and so the default for an unset field.
/// </summary>
public enum EquipShowModeType
{
    /// <summary>
    /// 勾选方式
    /// </summary>
    CheckType = 0,
    /// <summary>
    /// 切换式
    /// </summary>
    SwitchType = 1
}
