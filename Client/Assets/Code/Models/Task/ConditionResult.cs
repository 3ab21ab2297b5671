/*
 * Enumerates condition outcomes: zero for not concerned, one for changed.
 */
namespace Assets.Code.Models.Task
{
    /// <summary>
    /// 条件状态
    /// </summary>
    public enum ConditionResult
    {
        NotConcern = 0,
        ConditionChanged = 1
    }
}
