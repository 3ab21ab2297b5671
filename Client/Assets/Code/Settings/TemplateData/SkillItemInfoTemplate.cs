/*
 * Holds one skill item row, read by header name in ParseFromCsvRow.
 */
using LumenWorks.Framework.IO.Csv;

namespace Assets.Code.Settings.TemplateData
{
    public class SkillItemInfoTemplate
    {
        public int ItemId;
        public int ItemType;
        public int Id;
        public int Level;
        public string Name;
        public string CollideAreaConfig;
        public string Description;

        /// <summary>
        /// Every numeric column goes through int.Parse, which throws on an empty or non-numeric
        /// cell; the text columns are kept as read.
        /// </summary>
        public static SkillItemInfoTemplate ParseFromCsvRow(CsvReader reader)
        {
            var skilliteminfo = new SkillItemInfoTemplate()
                {
                    ItemId = int.Parse(reader["ItemId"]),
                    ItemType = int.Parse(reader["ItemType"]),
                    Id = int.Parse(reader["Id"]),
                    Level = int.Parse(reader["Level"]),
                    Name = reader["Name"],
                    Description = reader["Description"],
                    CollideAreaConfig = reader["CollideAreaConfig"],
                    
                };
            return skilliteminfo;
        }
    }
}
