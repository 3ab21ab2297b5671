/*
 * Runs a batch of coroutine loading tasks. Tasks are queued with RegisterTask until StartLoading
 * is called. From then on, Update starts any task still at state 0 each frame and counts those at
 * state 2. OnLoadingChanged is raised as each task finishes, and OnLoadingEnd once all are done,
 * after which the list is cleared. The task list is static, so it is shared across instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
    public static LoadingManager Instance { get; private set; }
    public event Action OnLoadingEnd;
    public event Action<object> OnLoadingChanged;
    private static List<Task> _taskList = new List<Task>(); 

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Logger.LogWarning("Cannot load loading manager twice");
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        _isStart = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (_isStart)
        {
            var taskCount = _taskList.Count;
            var finished = 0;

            for (var i = 0; i < taskCount; ++i)
            {
                var task = _taskList[i];
                // StartTask sets State to 1 before its first yield, so each task is started only
                // once.
                if (task.State == 0)
                {
                    StartCoroutine(StartTask(task));
                }
                else if (task.State == 2)
                {
                    finished++;
                }
            }

            // With no tasks registered, 0 equals 0 and OnLoadingEnd fires on the first frame after
            // StartLoading.
            if (finished == taskCount)
            {
                if (OnLoadingEnd != null)
                    OnLoadingEnd();
                _isStart = false;
                _taskList.Clear();
            }
        }
    }

    private bool _isStart;
    public void StartLoading()
    {
        _isStart = true;
    }

    public void RegisterTask(IEnumerator action)
    {
        if (!_isStart)
        {
            _taskList.Add(new Task { Action = action, State = 0 });
        }
        else
        {
            Logger.Log("Loading is started cannot add new task");
        }
    }

    public IEnumerator StartTask(Task task)
    {
        task.State = 1;
        yield return StartCoroutine(task.Action);
        task.State = 2;
        if (OnLoadingChanged != null)
            OnLoadingChanged(task);
    }
}
