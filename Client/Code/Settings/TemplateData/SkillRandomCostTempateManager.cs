/*
 * Loads Id and Cost rows, with Cost parsed by SimpleItemNum.ParseSimpleItemNum, into a dictionary
 * keyed by id. GetCost returns the row for an id, falls back to the last loaded entry for an
 * unknown id, and returns null only when no rows were loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;

namespace Code.Settings.TemplateData
{
    public class SkillRandomCostTempateManager : CsvTemplateReader
    {
        public Dictionary<int, SkillRandomCostTemplate> IdCostDictionary = new Dictionary<int, SkillRandomCostTemplate>();

        protected override void OnCsvRead(CsvReader reader)
        {
            var fieldCount = reader.FieldCount;
            var headers = reader.GetFieldHeaders();
            while (reader.ReadNextRecord())
            {
                SkillRandomCostTemplate tempInfo = new SkillRandomCostTemplate()
                {
                    Id = int.Parse(reader["Id"]),
                    Cost = SimpleItemNum.ParseSimpleItemNum(reader["Cost"])
                };
                AddCost(tempInfo);
            }
        }

        private void AddCost(SkillRandomCostTemplate info)
        {
            // A repeated Id replaces the earlier row.
            IdCostDictionary[info.Id] = info;
        }

        public SkillRandomCostTemplate GetCost(int id)
        {
            if (IdCostDictionary.Count == 0)
            {
                return null;
            }

            SkillRandomCostTemplate template;
            if (!IdCostDictionary.TryGetValue(id, out template))
            {
                // Last takes the final entry in the dictionary's enumeration order, not the
                // highest id, so an unknown id still gets a cost rather than null.
                template = IdCostDictionary.Last().Value;
            }

            return template;
        }
    }
}
