/// <summary>
/// Explicit values keep the numbers stable if members are reordered.
/// </summary>
internal enum ChosenButtonState
    {
        /// <summary>
        /// 显示状态
        /// </summary>
        HideState = 0,
        /// <summary>
        /// 勾选状态
        /// </summary>
        CheckState = 1,
        /// <summary>
        /// 切换状态
        /// </summary>
        SwitchState = 2
    }
