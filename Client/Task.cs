/*
 * Holds a unit of work whose State is 0 when queued, 1 while running and 2 when done. RunTask runs
 * WaitCallback with Param on a thread-pool thread and advances State.
 */
using System;
using System.Collections;
using System.Threading;

public class Task
{
    public int State;
    public IEnumerator Action;
    public WaitCallback WaitCallback;
    public object Param;

    public static void RunTask(Task t)
    {
        if (t == null || t.WaitCallback == null)
            return;
        t.State = 0;
        ThreadPool.QueueUserWorkItem(ThreadProc, t);
    }

    static void ThreadProc(object state)
    {
        var task = state as Task;
        task.State = 1;
        task.WaitCallback(task.Param);
        task.State = 2;
    }
}
