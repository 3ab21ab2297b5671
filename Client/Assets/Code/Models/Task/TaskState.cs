/*
 * Enumerates task states in order: running, awaiting prize claim, then finished.
 */
namespace Assets.Code.Models.Task
{
    public enum TaskState
    {
        TaskRunning,    //任务执行状态
        TaskGetPrize,   //任务已完成，但是没有领取奖励
        TaskFinish      //任务完成，且已领取奖励
    }
}
