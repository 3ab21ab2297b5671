/*
 * Tracks one task built from a template. A TaskCondition counts progress from game events and
 * frame updates, and the task moves from TaskRunning to TaskGetPrize when the condition finishes,
 * then to TaskFinish once SendPrize pays out. Listeners learn of counter and state changes through
 * two events. Only State and the condition are written to JSON; TemplateData is not.
 */
using System;
using Assets.Code.Core;
using Newtonsoft.Json;

namespace Assets.Code.Models.Task
{
	/// <summary>
	/// 任务状态
	/// </summary>
	public enum TaskState
	{
		TaskRunning,
		TaskGetPrize,
		TaskFinish,
	}

	[JsonObject(MemberSerialization.OptIn)]
	public class Task
	{
		public global::Code.Settings.TemplateData.TaskInfoTemplate TemplateData;

		[JsonProperty]
		private TaskCondition _condition;

		[JsonProperty]
		public TaskState State { get; private set; }

		/// <summary>
		///TaskCondition这个类型不加[JsonObject(MemberSerialization.OptIn)],不会序列化其中的输出属性
		/// </summary>
		public TaskCondition Condition
		{
			get { return _condition; }
		}

		/// <summary>
		/// Used by Json.NET; TemplateData and the condition stay unset until the serializer fills
		/// the JSON fields.
		/// </summary>
		[JsonConstructor]
		public Task()
		{
		}

		public Task(global::Code.Settings.TemplateData.TaskInfoTemplate templateData)
		{
			State = TaskState.TaskRunning;
			TemplateData = templateData;
			_condition = TaskCondition.CreateTaskCondition(TemplateData);

		    if (_condition == null)
		    {
		        Logger.LogErrorFormat("task condition create fail, condition type={0}", templateData.ConditionType);
		    }
		}

		public event Action<Task> OnTaskCounterChangedEvent;
		public event Action<Task> OnTaskStateChangeEvent;

		public void OnEventHappen(string eventId, System.Object sender, GlobalEventArgs args)
		{
			if (State != TaskState.TaskRunning)
				return;

			var oldCount = _condition.Counter;
			//接收到事件，更新_condition
			if (_condition.OnEventHappen(eventId, sender, args) == ConditionResult.ConditionChanged)
			{
				// The counter event fires only when the count really moved; the state event here
				// fires only on finishing.
				if(OnTaskCounterChangedEvent != null && oldCount != _condition.Counter)
					OnTaskCounterChangedEvent(this);

				if (_condition.IsFinish)
				{
					State = TaskState.TaskGetPrize;
					if (OnTaskStateChangeEvent != null)
						OnTaskStateChangeEvent(this);
				}
			}
			//战斗中一旦退出，战斗任务都会重新计数
			if (eventId == "BattleEnd" || eventId == "BattleStart")
			{
				// For unfinished tasks with TimeType 2, a battle start or end resets the count,
				// and no counter event is raised for the reset.
				if (TemplateData.TimeType == 2 &&
				    _condition.IsFinish == false)
				{
					_condition.ClearCounter();
				}
			}

		}

		public void Update(float time)
		{
			if (State != TaskState.TaskRunning)
				return;

			if (_condition != null)
			{
				var oldCount = _condition.Counter;
				ConditionResult result = _condition.Update(time);
				if (result == ConditionResult.ConditionChanged)
				{
					if(OnTaskCounterChangedEvent != null && oldCount != _condition.Counter)
						OnTaskCounterChangedEvent(this);

					if (_condition.IsFinish)
					{
						State = TaskState.TaskGetPrize;
					}

					// Unlike OnEventHappen, every ConditionChanged result raises the state event,
					// even when State stays TaskRunning.
					if (OnTaskStateChangeEvent != null)
						OnTaskStateChangeEvent(this);
				}
			}
		}

		public void SendPrize()
		{
			if (State != TaskState.TaskGetPrize)
				return;

			foreach (var itemNumPair in TemplateData.Prize)
			{
				Settings.PlayerSettings.Instance.AddItem(itemNumPair.ItemId, itemNumPair.Num);
			}

			State = TaskState.TaskFinish;
			if (OnTaskStateChangeEvent != null)
				OnTaskStateChangeEvent(this);
		}

		public void Copy(Task o)
		{
			// Needs this task's own condition, as built by the template constructor; only State
			// and progress are taken from o.
			State = o.State;
			_condition.Copy(o._condition);
		}
	}
}
