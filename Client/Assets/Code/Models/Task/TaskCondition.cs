/*
 * Defines task goals: TaskCondition holds a counter, a target MaxValue and a finish flag, and
 * CreateTaskCondition picks a subclass from the template's ConditionType code. Each subclass
 * filters event ids in OnEventHappen or counts time in Update and returns ConditionChanged or
 * NotConcern, which Task uses to decide which events to raise. Targets come from the template's
 * ConditionValue, either a single number or a Y=X pair.
 */
using System;
using Assets.Code.Core;
using Newtonsoft.Json;

namespace Assets.Code.Models.Task
{
	[JsonObject(MemberSerialization.OptIn)]
	public class TaskCondition
	{
		protected readonly global::Code.Settings.TemplateData.TaskInfoTemplate _taskTemplateInfo;

		[JsonProperty]
		protected Int32 _counter;
		protected Int32 _maxValue;

		public TaskCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo)
		{
            _taskTemplateInfo = taskTemplateInfo;
            DueTime = DateTime.MinValue;
            IsFinish = false;
		}

		[JsonProperty]
		public bool IsFinish { get; protected set; }

		//初始化为DateTime.MinValue
		[JsonProperty]
		public DateTime DueTime { get; protected set; }

		/// <summary>
		/// Json.NET calls ShouldSerializeDueTime by naming convention, so DueTime is written only
		/// for deadline conditions.
		/// </summary>
		public bool ShouldSerializeDueTime()
		{
			return this is TaskUntilTimeCondition;
		}

		public Int32 Counter
		{
			get { return _counter; }
		}

		public Int32 MaxValue
		{
			get { return _maxValue; }
		}

		public virtual ConditionResult OnEventHappen(string eventId, System.Object sender, GlobalEventArgs args)
		{
			return ConditionResult.NotConcern;
		}

		public virtual ConditionResult Update(float time)
		{
			return ConditionResult.NotConcern;
		}

		/// <summary>
		/// Codes 1 to 5 and 10 map to subclasses; any other code returns null.
		/// </summary>
		public static TaskCondition CreateTaskCondition(global::Code.Settings.TemplateData.TaskInfoTemplate info)
		{
			switch (info.ConditionType)
			{
				case 1:
					return new TaskCollectRuneCondition(info);
				case 2:
					return new TaskMakeDamageCondition(info);
				case 3:
					return new TaskPlayerKillingCondition(info);
				case 4:
					return new TaskThrowItemCondition(info);
				case 5:
					return new TaskSurviveTimeCondition(info);
				case 10:
					return new TaskUntilTimeCondition(info);
				default:
					return null;
			}
		}

		/// <summary>
		/// Resets only the count; IsFinish stays as it was.
		/// </summary>
		public void ClearCounter()
		{
			_counter = 0;
		}

		/// <summary>
		/// Clamps at MaxValue and marks the goal finished: with MaxValue 5 and counter 4, adding 3
		/// gives 5 and IsFinish true. With MaxValue 0, the first increment finishes.
		/// </summary>
		protected void IncreaseCounter(Int32 count = 1)
		{
			_counter += count;
			if (_counter >= MaxValue)
			{
				_counter = MaxValue;
				IsFinish = true;
			}
		}

		/// <summary>
		/// Copies progress only; the target, template and subclass fields are kept.
		/// </summary>
		public void Copy(TaskCondition o)
		{
			_counter = o._counter;
			IsFinish = o.IsFinish;
			DueTime = o.DueTime;
		}
	}


	public class TaskCollectRuneCondition : TaskCondition
	{
		private int _runeType;

		public TaskCollectRuneCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo) : base(taskTemplateInfo)
		{
			// ConditionValue "Y=X" gives the rune type Y and the count X, so "3=10" needs ten
			// CollectRune events whose Arg0 is 3. Any other shape logs an error and leaves both at
			// 0, and non-numeric parts make int.Parse throw.
			string[] config = taskTemplateInfo.ConditionValue.Split('=');
			if (config.Length != 2)
			{
				Logger.LogErrorFormat("task condition should be Y=X, conditionType={0}", taskTemplateInfo.ConditionType);
				return;
			}

			_runeType = int.Parse(config[0]);
			_maxValue = int.Parse(config[1]);
		}

		//捡走了一个宝石
		public override ConditionResult OnEventHappen(string eventId, object sender, GlobalEventArgs args)
		{
			if (eventId != "CollectRune")
				return ConditionResult.NotConcern;

			if (args.Arg0 != _runeType)
				return ConditionResult.NotConcern;

			IncreaseCounter();

			return ConditionResult.ConditionChanged;
		}
	}

	public class TaskMakeDamageCondition : TaskCondition
	{
		public TaskMakeDamageCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo) : base(taskTemplateInfo)
		{
			// ConditionValue is a plain count, and each MakeDamage event adds one.
			_maxValue = int.Parse(taskTemplateInfo.ConditionValue);
		}

		//进行了一次击打
		public override ConditionResult OnEventHappen(string eventId, object sender, GlobalEventArgs args)
		{
			if (eventId != "MakeDamage")
				return ConditionResult.NotConcern;

			IncreaseCounter();

			return ConditionResult.ConditionChanged;
		}
	}

	public class TaskPlayerKillingCondition : TaskCondition
	{
		public TaskPlayerKillingCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo) : base(taskTemplateInfo)
		{
			// Each PlayerKilling event counts once toward the number in ConditionValue.
			_maxValue = int.Parse(taskTemplateInfo.ConditionValue);
		}

		//击杀了一个player
		public override ConditionResult OnEventHappen(string eventId, object sender, GlobalEventArgs args)
		{
			if (eventId != GlobalEventId.PlayerKilling)
				return ConditionResult.NotConcern;

			IncreaseCounter();

			return ConditionResult.ConditionChanged;
		}
	}

	public class TaskThrowItemCondition : TaskCondition
	{
		private int _itemId;

		public TaskThrowItemCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo) : base(taskTemplateInfo)
		{
			// Uses the same "Y=X" form as rune collection, with Y the item id that ThrowItem
			// events must carry in Arg0.
			string[] config = taskTemplateInfo.ConditionValue.Split('=');
			if (config.Length != 2)
			{
				Logger.LogErrorFormat("task condition should be Y=X, conditionType={0}", taskTemplateInfo.ConditionType);
				return;
			}

			_itemId = int.Parse(config[0]);
			_maxValue = int.Parse(config[1]);
		}

		//投掷了一个炸弹出去
		public override ConditionResult OnEventHappen(string eventId, object sender, GlobalEventArgs args)
		{
			if (eventId != "ThrowItem" || args.Arg0 != _itemId)
				return ConditionResult.NotConcern;

			IncreaseCounter();

			return ConditionResult.ConditionChanged;
		}
	}


	public class TaskSurviveTimeCondition : TaskCondition
	{
		private int _maxLife;
		private bool _startCount;

		public TaskSurviveTimeCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo) : base(taskTemplateInfo)
		{
			// Y is the HP limit and X the target for the accumulated time*1000, as in "100=30000".
			string[] config = taskTemplateInfo.ConditionValue.Split('=');
			if (config.Length != 2)
			{
				Logger.LogErrorFormat("task condition should be Y=X, conditionType={0}", taskTemplateInfo.ConditionType);
				return;
			}

			_maxLife = int.Parse(config[0]);
			_maxValue = int.Parse(config[1]);
		}

		public override ConditionResult OnEventHappen(string eventId, object sender, GlobalEventArgs args)
		{
			if (eventId == "HpChange")
			{
				// Counting runs while the hero's HP is at or below the limit; rising above it
				// stops counting and resets progress.
				var playerBase = sender as HeroNetController;
				if (playerBase.HeroObject.CurrentHp <= _maxLife)
				{
					_startCount = true;
				}
				else
				{
					_startCount = false;
					_counter = 0;
				}
			}
			else if (eventId == "BattleEnd")
			{
				// A battle end pauses counting but keeps the accumulated count.
				_startCount = false;
			}
			else
			{
				return ConditionResult.NotConcern;
			}

			// Every handled HpChange or BattleEnd reports a change, even if nothing moved.
			return ConditionResult.ConditionChanged;
		}

		//指定时间活着
		public override ConditionResult Update(float time)
		{
			if (_startCount == false)
				return ConditionResult.NotConcern;

			// time is scaled by 1000 and truncated, so a time of 0.0167 adds 16.
			IncreaseCounter((int)(time * 1000));

			return ConditionResult.ConditionChanged;
		}
	}

	public class TaskUntilTimeCondition : TaskCondition
	{
		private bool _prepareFlag ;
		public TaskUntilTimeCondition(global::Code.Settings.TemplateData.TaskInfoTemplate taskTemplateInfo) : base(taskTemplateInfo)
		{
			_maxValue = int.Parse(taskTemplateInfo.ConditionValue);
            
			if (DueTime == DateTime.MinValue)
			{
				// 10,000,000 ticks make one second, so ConditionValue 3600 sets the deadline one
				// hour after construction.
				DueTime = DateTime.Now + new TimeSpan((long)_maxValue * 10000000);
			}

			_prepareFlag = false;
		}

		//指定截止时间
		public override ConditionResult Update(float time)
		{
			if (IsFinish)
				return ConditionResult.NotConcern;

			DateTime currentTime = DateTime.Now;
			// Reaching the deadline sets IsFinish directly, without IncreaseCounter.
			if (currentTime >= DueTime)
			{
				IsFinish = true;
				return ConditionResult.ConditionChanged;
			}

			// Within 60 seconds of the deadline, one extra ConditionChanged is reported through
			// _prepareFlag; the counter never moves in this condition.
			if (currentTime.AddSeconds(60) >= DueTime && _prepareFlag == false)
			{
				_prepareFlag = true;
				return ConditionResult.ConditionChanged;
			}

			return ConditionResult.NotConcern;
		}
	}
}
