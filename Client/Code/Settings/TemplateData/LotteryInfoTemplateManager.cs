/*
 * Reads lottery rows, each giving a quality, a drop bag id, a drop count and a cost list in id:num
 * pairs joined by '='. Rows are keyed by Quality.
 */
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;
using System.Collections.Generic;

namespace Code.Settings.TemplateData
{
    public class LotteryInfoTemplate
    {
        public int Quality;
        public int DropBagId;
        public int DropNum;

        public List<SimpleItemNum> Cost;

        public static LotteryInfoTemplate ParseFromCsv(CsvReader reader)
        {
            var lottery = new LotteryInfoTemplate()
            {
                Quality = int.Parse(reader["Quality"]),
                DropBagId = int.Parse(reader["DropBagId"]),
                DropNum = int.Parse(reader["DropNum"]),
                Cost = SimpleItemNum.ParseSimpleItemList(reader["Cost"]),
            };

            return lottery;
        }
    }

    public class LotteryInfoTemplateManager : CsvTemplateReader
    {
        public Dictionary<int, LotteryInfoTemplate> LotteryQualityDictionary = new Dictionary<int, LotteryInfoTemplate>();

        protected override void OnCsvRead(CsvReader reader)
        {
            while (reader.ReadNextRecord())
            {
                var info = LotteryInfoTemplate.ParseFromCsv(reader);
                Add(info);
            }
        }

        private void Add(LotteryInfoTemplate info)
        {
            // If several rows share a quality, the last one read wins.
            LotteryQualityDictionary[info.Quality] = info;
        }

        /// <summary>
        /// Returns null when no row exists for the quality.
        /// </summary>
        public LotteryInfoTemplate GetByQuality(int quality)
        {
            LotteryInfoTemplate info;
            LotteryQualityDictionary.TryGetValue(quality, out info);
            return info;
        }
    }
}
