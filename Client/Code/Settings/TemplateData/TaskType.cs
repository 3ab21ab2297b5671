namespace Code.Settings.TemplateData
{
    /// <summary>
    /// Type column of Task.csv: daily tasks drawn each day, and the free gift chain.
    /// </summary>
    public enum TaskType
    {
        DailyTask = 1,
        FreeTask = 2,
    }
}
