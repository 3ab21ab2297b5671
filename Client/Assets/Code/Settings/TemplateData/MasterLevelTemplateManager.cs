/*
 * Reads the master level table into MasterLevelDictionary, keyed by Level, and parses each Prize
 * cell as id:num pairs joined by '='.
 */
using System.Collections.Generic;
using LumenWorks.Framework.IO.Csv;

namespace Assets.Code.Settings.TemplateData
{
    /// <summary>
    /// 经验值等级信息表
    /// </summary>
    public class MasterLevelTemplateManager : CsvTemplateReader
    {
        public Dictionary<int, MasterLevelTemplate> MasterLevelDictionary = new Dictionary<int, MasterLevelTemplate>();

        protected override void OnCsvRead(CsvReader reader)
        {
            int fieldCount = reader.FieldCount;
            string[] headers = reader.GetFieldHeaders();

            while (reader.ReadNextRecord())
            {
                var levelInfo = new MasterLevelTemplate()
                {
                    Level = int.Parse(reader["Level"]),
                    UpgradeExp = int.Parse(reader["UpgradeExp"]),
                    Prize = SimpleItemNum.ParseSimpleItemList(reader["Prize"]),
                };

                AddLevel(levelInfo);
            }

        }

        private void AddLevel(MasterLevelTemplate level)
        {
            // If two rows share a Level, the later row overwrites the earlier one.
            MasterLevelDictionary[level.Level] = level;
        }

        /// <summary>
        /// Returns null when the level has no row, for example a level past the end of the table.
        /// </summary>
        public MasterLevelTemplate? Get(int level)
        {
            MasterLevelTemplate result;
            if (!MasterLevelDictionary.TryGetValue(level, out result))
            {
                return null;
            }
            return result;
        }
    }
}
