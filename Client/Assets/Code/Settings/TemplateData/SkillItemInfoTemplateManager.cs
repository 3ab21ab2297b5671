/*
 * Indexes skill rows two ways: every row by skill Id, and only ItemType 4 rows by ItemId.
 */
using LumenWorks.Framework.IO.Csv;
using System.Collections.Generic;

namespace Assets.Code.Settings.TemplateData
{
    public class SkillItemInfoTemplateManager : CsvTemplateReader
    {
        public Dictionary<int, SkillItemInfoTemplate> SkillInfoDictionary = new Dictionary<int, SkillItemInfoTemplate>();

        public Dictionary<int, SkillItemInfoTemplate> SkillInfoSkillIdDictionary = new Dictionary<int, SkillItemInfoTemplate>();

        protected override void OnCsvRead(CsvReader reader)
        {
            int fieldCount = reader.FieldCount;
            string[] headers = reader.GetFieldHeaders();

            while (reader.ReadNextRecord())
            {
                var info=SkillItemInfoTemplate.ParseFromCsvRow(reader);

                // Rows of other item types can be found by skill Id but not by ItemId, so
                // GetByItemId returns null for them.
                if (info.ItemType == 4)
                {
                    AddSkillItem(info);
                }
                // A later row with the same skill Id replaces the earlier one in this index.
                AddItem(info);

            }
        }

        private void AddSkillItem(SkillItemInfoTemplate item)
        {
            SkillInfoDictionary[item.ItemId] = item;
        }

        private void AddItem(SkillItemInfoTemplate item)
        {
            SkillInfoSkillIdDictionary[item.Id] = item;
        }

        /// <summary>
        /// Returns null for an unknown ItemId or for an item whose type is not 4.
        /// </summary>
        public SkillItemInfoTemplate GetByItemId(int itemId)
        {
            SkillItemInfoTemplate result;
            SkillInfoDictionary.TryGetValue(itemId, out result);
            return result;
        }

        public SkillItemInfoTemplate GetBySkillId(int skillId)
        {
            SkillItemInfoTemplate result;
            SkillInfoSkillIdDictionary.TryGetValue(skillId, out result);
            return result;
        }

    }
}
