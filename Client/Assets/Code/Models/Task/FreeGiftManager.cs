/*
 * Task manager for free gifts that runs a chain of free tasks: CheckRefresh seeds the first
 * FreeTask template only when no task exists, and finishing a task replaces it with the task named
 * by its NextTaskId.
 */
using System.Collections.Generic;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using TaskType = Code.Settings.TemplateData.TaskType;

namespace Assets.Code.Models.Task
{
    /// <summary>
    /// 及时战斗奖励
    /// </summary>
    public class FreeGiftManager : TaskManager
    {
        public RefreshDateType RefreshManagerType = RefreshDateType.FreeGiftDateType;

        /// <summary>
		/// 每次开局检查一下这个任务管理器是否是新的一天
		/// </summary>
        public override void CheckRefresh()
        {
            Logger.LogFormat("Free gift refresh");

            // 免费礼物不需要刷新了
            if (_taskDictionary.Count > 0)
            {
                Logger.LogFormat("free gift already running");
                return;
            }
            // Only the first FreeTask template starts the chain; the rest are reached through
            // NextTaskId.
            List<global::Code.Settings.TemplateData.TaskInfoTemplate> freeTemplateInfoList =
                TemplateDataManager.TaskInfoTemplateManager.GetByTaskType(TaskType.FreeTask);
            if (freeTemplateInfoList != null && freeTemplateInfoList.Count > 0)
            {
                AddTask(freeTemplateInfoList[0], true);
            }
        }

        protected override void OnTaskStateChange(Task task)
        {
            // The base handler runs first; then a finished task, whose prize has already been
            // sent, is removed before its follow-up is added.
            base.OnTaskStateChange(task);

            //转换到TaskFinish状态后进行任务管理器的刷新
            if (task.State == TaskState.TaskFinish)
            {
                RemoveTask(task.TemplateData.TaskId);

                // NextTaskId 0 ends the chain, and an unknown id also adds nothing.
                if (task.TemplateData.NextTaskId != 0)
                {
                    var nextInfo =
                        TemplateDataManager.TaskInfoTemplateManager.GetByTaskId(task.TemplateData.NextTaskId);
                    if (nextInfo != null)
                    {
                        AddTask(nextInfo, false);
                    }
                }
            }
        }
    }
}
