/*
 * Keeps a player's tasks keyed by template task id, fills them with random daily tasks when empty
 * or on a date refresh, and saves and restores them as JSON. Additions and removals are queued and
 * applied at the start of each Update, removals first, while Load and CheckRefresh add tasks at
 * once. Global events are passed to every task; battle start and end pass from any sender, other
 * events only from PlayerController. Each task's counter and state changes are raised again
 * through this manager's own events. Load is what subscribes to the global event source and wires
 * the date refresh, so it must run before events are expected.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using BehaviorDesigner.Runtime;
using Code.Settings.TemplateData;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Models.Task
{
  /// <summary>
  /// OptIn means only members marked JsonProperty are serialized, so Save writes just the task
  /// dictionary.
  /// </summary>
  [JsonObject(MemberSerialization.OptIn)]
  public class TaskManager
  {
    public HeroNetController PlayerController;

    public Dictionary<int, Task> TaskDictionary
    {
      get { return _taskDictionary; }
    }

    [JsonProperty]
    protected Dictionary<int, Task> _taskDictionary = new Dictionary<int, Task>();

    public RefreshDateType RefreshManagerType = RefreshDateType.DailyTaskDateType;

    public int DailyTaskNum = 3;

    /// <summary>
    /// Tasks wait here until HandleAddTask puts them in the dictionary, and removal ids wait in the
    /// list below, so calls made while OnEventHappen or Update is looping over the dictionary don't
    /// change it during that loop.
    /// </summary>
    private List<Assets.Code.Models.Task.Task> _addList = new List<Assets.Code.Models.Task.Task>();
    private List<int> _removeList = new List<int>();

    /// <summary>
    /// Minimum accumulated time, in the units of Update's argument, before the tasks are ticked.
    /// </summary>
    private const float _updateInterval = 0.5f;
    private float _accumulateTime = 0f;

    public event Action<Assets.Code.Models.Task.Task> OnTaskCounterChangedEvent;

    public event Action<Assets.Code.Models.Task.Task> OnTaskStateChangeEvent;

    /// <summary>
    /// Replaces every current task with DailyTaskNum randomly chosen daily tasks. If there are
    /// fewer templates than DailyTaskNum, it returns with the dictionary left empty.
    /// </summary>
    public virtual void CheckRefresh()
    {
      _taskDictionary.Clear();

      Logger.LogFormat("refresh daily task now");

      var taskInfos = TemplateDataManager.TaskInfoTemplateManager.GetByTaskType(TaskType.DailyTask);
      if (taskInfos.Count < DailyTaskNum)
      {
        return;
      }

      // Shuffle reorders the template list in place, so taking the first DailyTaskNum entries
      // gives a random pick.
      taskInfos.Shuffle();
      for (var i = 0; i < DailyTaskNum; ++i)
      {
        AddTask(taskInfos[i], true);
      }

    }

    /// <summary>
    /// With immediate true the task enters the dictionary now; if a task with the same id is
    /// already held, the returned object is never added or hooked.
    /// </summary>
    public Assets.Code.Models.Task.Task AddTask(TaskInfoTemplate info, bool immediate = false)
    {
      var task = new Task(info);

      Logger.LogFormat("Add task, id={0}", info.TaskId);

      _addList.Add(task);

      if (immediate)
      {
        HandleAddTask();
      }

      return task;
    }

    public void RemoveTask(int taskId)
    {
      Logger.LogFormat("remove task, id={0}", taskId);
      // The removal waits for the next Update, and an id that is not held is ignored then.
      _removeList.Add(taskId);
    }

    private void HandleAddTask()
    {
      if (_addList.Count == 0)
      {
        return;
      }

      foreach (var task in _addList)
      {
        Logger.LogFormat("real add task, id={0}", task.TemplateData.TaskId);

        // With a duplicate id the first task is kept and the later one is discarded without event
        // hooks.
        if (_taskDictionary.ContainsKey(task.TemplateData.TaskId))
        {
          continue;
        }

        _taskDictionary.Add(task.TemplateData.TaskId, task);

        // Only tasks that enter the dictionary get these hooks, so only their changes reach
        // OnTaskCounterChange and OnTaskStateChange.
        task.OnTaskCounterChangedEvent += OnTaskCounterChange;
        task.OnTaskStateChangeEvent += OnTaskStateChange;
      }

      _addList.Clear();
    }

    private void HandleRemoveTask()
    {
      if (_removeList.Count == 0)
      {
        return;
      }

      foreach (var taskId in _removeList)
      {
        _taskDictionary.Remove(taskId);
      }

      _removeList.Clear();
    }

    public void OnEventHappen(string eventId, object sender, GlobalEventArgs args)
    {
      // Battle start and end skip the sender check; the check below compares references, so with
      // PlayerController null only events with a null sender get through.
      if (eventId != "BattleStart" && eventId != "BattleEnd")
      {
        // 其余事件只接受主角事件
        if (!ReferenceEquals(sender, PlayerController))
        {
          return;
        }
      }

      foreach (var kv in _taskDictionary)
      {
        kv.Value.OnEventHappen(eventId, sender, args);
      }
    }

    public virtual void Update(float time)
    {
      // Removals run before additions, so removing and re-adding the same id within one frame
      // leaves the new task in place.
      HandleRemoveTask();
      HandleAddTask();

      _accumulateTime += time;
      // Example: with 0.2 per call the total goes 0.2, 0.4, 0.6; the third call passes 0.6 to each
      // task and resets to zero, so tasks get the whole elapsed time, not exactly the interval.
      if (_accumulateTime >= _updateInterval)
      {
        foreach (var kv in _taskDictionary)
        {
          kv.Value.Update(_accumulateTime);
        }
        _accumulateTime = 0f;
      }
    }

    public void Load(string fileName, RefreshDateType type)
    {
      Logger.LogFormat("Load manager " + type);

      // 重复Load的话，就创建多个实例了
      GlobalEvent.Instance.OnEvent -= OnEventHappen;
      GlobalEvent.Instance.OnEvent += OnEventHappen;

      var refreshDate = PlayerSettings.Instance.AccessDateDict[type];
      // Whenever the refresh record for this date type runs its action, the whole task set is
      // rerolled.
      refreshDate.RefreshAction = () =>
      {
        CheckRefresh();
      };

      var json = GameSettings.ReadFileInPersistentOrDefault(fileName);
      // No saved file means a fresh daily set.
      if (json == null)
      {
        CheckRefresh();
        return;
      }

      var dataStructure = JsonConvert.DeserializeObject<TaskManagerDataStructure>(json);
      // This field name matches the JSON property Save writes from _taskDictionary.
      var tempDict = dataStructure._taskDictionary;
      foreach (var pair in tempDict)
      {
        Logger.LogFormat("read task from data, id={0}", pair.Key);

        var info = TemplateDataManager.TaskInfoTemplateManager.GetByTaskId(pair.Key);
        // Saved ids that no longer have a template are dropped.
        if (info == null)
        {
          continue;
        }
        // The task is rebuilt from the current template and then handed the saved task through
        // Copy.
        var task = AddTask(info, true);
        task.Copy(pair.Value);
      }

      // If nothing survived, for example because every saved id lost its template, a new daily set
      // is drawn.
      if (_taskDictionary.Count == 0)
      {
        CheckRefresh();
      }
    }

    public void Save(string fileName)
    {
      var json = JsonConvert.SerializeObject(this);
      GameSettings.WriteFileInPersistent(fileName, json);
    }

    protected virtual void OnTaskCounterChange(Assets.Code.Models.Task.Task task)
    {
      Logger.LogFormat("task counter change, id={0}, counter={1}/{2}",
        task.TemplateData.TaskId, task.Condition.Counter, task.Condition.MaxValue);

      // Null check because the event has no handler until one is attached.
      if (OnTaskCounterChangedEvent != null)
      {
        OnTaskCounterChangedEvent(task);
      }
    }

    protected virtual void OnTaskStateChange(Assets.Code.Models.Task.Task task)
    {
      Logger.LogFormat("task state change, id={0}, state={1}", task.TemplateData.TaskId, task.State);

      if (OnTaskStateChangeEvent != null)
      {
        OnTaskStateChangeEvent(task);
      }
    }
  }

  /// <summary>
  /// Shape used only to read the saved JSON back; its field name must stay equal to the property
  /// name Save writes.
  /// </summary>
  public class TaskManagerDataStructure
  {
    public Dictionary<int, Task> _taskDictionary;
  }
}
