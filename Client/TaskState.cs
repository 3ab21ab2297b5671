/// <summary>
/// Enumerates a task's lifecycle in order: Init, Running, then End.
/// </summary>
public enum TaskState
{
    Init = 0,
    Running = 1,
    End = 2
}
