/*
 * Reads shape rows and indexes each one by ItemId and by type and shape id. Each row also names a
 * config file: the first time a file name appears, a ShapeInfoConfig is created and loaded once,
 * then cached by name in ShapeConfigDictionary. GetShapeInfoConfigBy joins these lookups, going
 * from type and shape id to the row and then from its config file name to the cached config.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Models;
using LumenWorks.Framework.IO.Csv;

namespace Code.Settings.TemplateData
{
    public class ShapeInfoTemplate
    {
        public int ItemId;
        public int ShapeId;
        public int Type;
        public int Quality;
        public string ConfigFile;

        public static ShapeInfoTemplate ParseFromCsvRow(CsvReader reader)
        {
            ShapeInfoTemplate shape = new ShapeInfoTemplate()
            {
                ItemId = int.Parse(reader["ItemId"]),
                ShapeId = int.Parse(reader["ShapeId"]),
                Type = int.Parse(reader["Type"]),
                Quality = int.Parse(reader["Quality"]),
                ConfigFile = reader["ConfigFile"],
            };
            return shape;
        }
    }

    public class ShapeInfoTemplateManager : Assets.Code.Settings.TemplateData.CsvTemplateReader
    {
        public Dictionary<int, ShapeInfoTemplate> ItemIdDictionary = new Dictionary<int, ShapeInfoTemplate>();
        public MultiKeyDictionary<int, int,  ShapeInfoTemplate> ShapeIdTypeDictionary = new MultiKeyDictionary<int, int, ShapeInfoTemplate>();

        public Dictionary<string, ShapeInfoConfig> ShapeConfigDictionary = new Dictionary<string, ShapeInfoConfig>();

        protected override void OnCsvRead(CsvReader reader)
        {
            while (reader.ReadNextRecord())
            {
                var info = ShapeInfoTemplate.ParseFromCsvRow(reader);
                this.Add(info);
            }
        }

        public void Add(ShapeInfoTemplate info)
        {
            // If two rows share an ItemId, the later row wins in this index.
            this.ItemIdDictionary[info.ItemId] = info;
            // The outer key is the type and the inner key is the shape id, the reverse of the
            // parameter order in the lookup methods.
            this.ShapeIdTypeDictionary[info.Type].Add(info.ShapeId, info);

            ShapeInfoConfig shapeInfo = null;
            // Rows that share a config file share one loaded ShapeInfoConfig, so each file is
            // loaded only once.
            if (!this.ShapeConfigDictionary.TryGetValue(info.ConfigFile, out shapeInfo))
            {
                shapeInfo = new ShapeInfoConfig();
                shapeInfo.Load(info.ConfigFile);
                this.ShapeConfigDictionary[info.ConfigFile] = shapeInfo;
            }
        }

        public ShapeInfoTemplate GetByItemId(int itemId)
        {
            ShapeInfoTemplate result;
            ItemIdDictionary.TryGetValue(itemId, out result);

            return result;
        }

        /// <summary>
        /// Returns null when the shape id is not under that type.
        /// </summary>
        public ShapeInfoTemplate GetByShapeIdType(int shapeId, int type)
        {
            var shapeIdDictionary = ShapeIdTypeDictionary[type];
            ShapeInfoTemplate info;
            shapeIdDictionary.TryGetValue(shapeId, out info);

            return info;
        }

        public ShapeInfoConfig GetShapeInfoConfigBy(int shapeId, int type)
        {
            var shapeIdDictionary = ShapeIdTypeDictionary[type];
            ShapeInfoTemplate info = null;
            ShapeInfoConfig shapeInfoConfig = null;
            if (shapeIdDictionary.TryGetValue(shapeId, out info))
            {
                // The direct index always finds an entry here, because Add caches a config for
                // every row's ConfigFile.
                shapeInfoConfig = this.ShapeConfigDictionary[info.ConfigFile];
            }

            return shapeInfoConfig;
        }
    }
}
