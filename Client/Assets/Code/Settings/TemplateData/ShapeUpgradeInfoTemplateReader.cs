/*
 * Parses shape upgrade rows and stores them in a two-key table, first by quality and then by
 * level. Each row gives the count needed to leave that level and the master experience granted for
 * doing so.
 */
using Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;

namespace Assets.Code.Settings.TemplateData
{
    public class ShapeUpgradeInfoTemplate
    {
        public int Level;

        public int Quality;

        public int UpgradeNeedNum;

        public int MasterLevelExp;

        public static ShapeUpgradeInfoTemplate ParseFromCsvRow(CsvReader reader)
        {
            ShapeUpgradeInfoTemplate info = new ShapeUpgradeInfoTemplate()
            {
                Level = int.Parse(reader["Level"]),
                Quality = int.Parse(reader["Quality"]),
                UpgradeNeedNum = int.Parse(reader["UpgradeNeedNum"]),
                MasterLevelExp = int.Parse(reader["MasterLevelExp"])
            };

            return info;
        }

    }

    public class ShapeUpgradeTemplateManager : CsvTemplateReader
    {
        /// <summary>
        /// 模型升级的
        /// </summary>
        public MultiKeyDictionary<int, int, ShapeUpgradeInfoTemplate> ShapeUpgradeDictionary = new MultiKeyDictionary<int, int, ShapeUpgradeInfoTemplate>();

        protected override void OnCsvRead(CsvReader reader)
        {
            while (reader.ReadNextRecord())
            {
                var info = ShapeUpgradeInfoTemplate.ParseFromCsvRow(reader);

                Add(info);
            }
        }

        public void Add(ShapeUpgradeInfoTemplate info)
        {
             // Indexing by quality yields the inner table, and the level is added there.
             ShapeUpgradeDictionary[info.Quality].Add(info.Level, info);
        }

        /// <summary>
        /// Returns null when the quality table has no row for this level. ProductSetting treats a
        /// missing row for the next level as the maximum level.
        /// </summary>
        public ShapeUpgradeInfoTemplate Get(int quality, int level)
        {
            var shapeUpgradeDictionary = ShapeUpgradeDictionary[quality];
            ShapeUpgradeInfoTemplate info;
            shapeUpgradeDictionary.TryGetValue(level, out info);

            return info;
        }
    }
}
