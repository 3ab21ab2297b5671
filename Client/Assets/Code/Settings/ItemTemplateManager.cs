/*
 * Loads item rows from a CSV template into ItemDictionary, keyed by ItemId, and serves lookups by
 * id through Get.
 */
using System.Collections.Generic;
using Assets.Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.Code.Settings
{
    /// <summary>
    /// 商品，总数数据管理
    /// </summary>
    public class ItemTemplateManager : CsvTemplateReader
    {
        /// <summary>
        /// itemID -> ItemInfo
        /// </summary>
        public Dictionary<int, ItemInfoTemplate> ItemDictionary = new Dictionary<int, ItemInfoTemplate>();

        /// <summary>
        /// Columns are read by header name, and Type is parsed as an integer and cast to ItemType.
        /// int.Parse throws on an empty or non-numeric cell, so one bad row stops the whole read.
        /// </summary>
        protected override void OnCsvRead(CsvReader reader)
        {
            int fieldCount = reader.FieldCount;
            string[] headers = reader.GetFieldHeaders();

            while (reader.ReadNextRecord())
            {
                var item = new ItemInfoTemplate()
                {
                    ItemId = int.Parse(reader["ItemId"]),
                    Type = (ItemType)int.Parse(reader["Type"]),
                    Name = reader["Name"],
                    Description = reader["Description"],
                    Icon = reader["Icon"]
                };

                this.AddItem(item);

            }
        }

        private void AddItem(ItemInfoTemplate item)
        {
            // The indexer overwrites, so if two rows share an ItemId, the later row wins.
            ItemDictionary[item.ItemId] = item;
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing.
        /// </summary>
        public ItemInfoTemplate Get(int itemId)
        {
            ItemInfoTemplate result;
            ItemDictionary.TryGetValue(itemId, out result);
            return result;
        }
    }
}
