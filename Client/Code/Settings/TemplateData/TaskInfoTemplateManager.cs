/*
 * Parses task rows into TaskInfoTemplate objects and indexes them twice: by TaskId for direct
 * lookup, and grouped into lists by the Type column. OnCsvRead reads every record through
 * ParseFromCsv and passes each result to Add, which fills both indexes.
 */
using System.Collections.Generic;
using Assets.Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;

namespace Code.Settings.TemplateData
{
    public class TaskInfoTemplate
    {
        //任务Id
        public int TaskId;
        //显示（cell界面）任务标题
        public string Title = string.Empty;
        //任务描述
        public string Description = string.Empty;
        //显示任务的icon
        public string Icon = string.Empty;
        //任务类型
        public int Type;
        //竞技任务完成的条目（游戏次数，吃分数等等）
        public int ConditionType;
        //竞技任务完成多少次该条目
        public string ConditionValue;
        //任务奖励
        public List<Assets.Code.Settings.SimpleItemNum> Prize;
        //任务的时限类型，是永久性的还是一次性的，还是其他时限的任务
        public int TimeType;
        //如果NextTaskId不为空，则表示该任务未完成已删除，接着上传NextTaskId这个任务
        public int NextTaskId;

        /// <summary>
        /// Reads each column by header name; TaskId, Type, ConditionType and TimeType must be whole
        /// numbers or int.Parse throws, while ConditionValue stays as raw text and Prize goes
        /// through SimpleItemNum.ParseSimpleItemList.
        /// </summary>
        public static TaskInfoTemplate ParseFromCsv(CsvReader reader)
        {
            TaskInfoTemplate info = new TaskInfoTemplate()
            {
                TaskId = int.Parse(reader["TaskId"]),
                Type = int.Parse(reader["Type"]),
                ConditionType = int.Parse(reader["ConditionType"]),
                ConditionValue = reader["ConditionValue"],
                Prize = Assets.Code.Settings.SimpleItemNum.ParseSimpleItemList(reader["Prize"]),
                TimeType = int.Parse(reader["TimeType"]),
                Title = reader["Title"],
                Description = reader["Description"],
                Icon = reader["Icon"],
            };
            // NextTaskId is optional: an empty cell leaves it 0 instead of making int.Parse throw.
            if (!string.IsNullOrEmpty(reader["NextTaskId"]))
            {
                info.NextTaskId = int.Parse(reader["NextTaskId"]);
            }

            return info;
        }
    }

    public class TaskInfoTemplateManager : CsvTemplateReader
    {
        public Dictionary<int, TaskInfoTemplate> TemplateDictionary = new Dictionary<int, TaskInfoTemplate>();
        private Dictionary<int, List<TaskInfoTemplate>> _taskTypeListDictionary = new Dictionary<int, List<TaskInfoTemplate>>();

        protected override void OnCsvRead(CsvReader reader)
        {
            while (reader.ReadNextRecord())
            {
                var info = TaskInfoTemplate.ParseFromCsv(reader);
                Add(info);
            }
            // Counts distinct TaskIds, so repeated ids are counted once.
            Logger.LogFormat("load task num={0}", TemplateDictionary.Count);
        }

        private void Add(TaskInfoTemplate info)
        {
            // A repeated TaskId replaces the earlier row here, but the type lists keep both rows,
            // so GetByTaskType can return both copies.
            TemplateDictionary[info.TaskId] = info;
            List<TaskInfoTemplate> taskInfos;
            if (!_taskTypeListDictionary.TryGetValue(info.Type, out taskInfos))
            {
                taskInfos = new List<TaskInfoTemplate>();
                // A list is created the first time a Type value appears; later rows of that Type
                // append to it in file order.
                _taskTypeListDictionary.Add(info.Type, taskInfos);
            }
            taskInfos.Add(info);
        }

        /// <summary>
        /// Returns null when the id is not loaded.
        /// </summary>
        public TaskInfoTemplate GetByTaskId(int id)
        {
            TaskInfoTemplate template;
            TemplateDictionary.TryGetValue(id, out template);
            return template;
        }

        /// <summary>
        /// The enum's int value must equal the Type column; a type with no rows gives null, not an
        /// empty list, and the returned list is the stored one, so changing it changes the index.
        /// </summary>
        public List<TaskInfoTemplate> GetByTaskType(TaskType type)
        {
            List<TaskInfoTemplate> templates;
            _taskTypeListDictionary.TryGetValue((int)type, out templates);
            return templates;
        }
    }
}
