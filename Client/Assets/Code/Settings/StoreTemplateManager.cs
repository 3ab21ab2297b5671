/*
 * Reads store product rows from a CSV into two dictionaries keyed by product id, one for Gem-typed
 * products and one for every other type. OnCsvRead turns each record into a StoreProductTemplate
 * by column name and passes it to AddItem, which picks the dictionary from the product's Type.
 */
using System.Collections.Generic;
using Assets.Code.Settings.TemplateData;
using LumenWorks.Framework.IO.Csv;

namespace Assets.Code.Settings
{
    public class StoreProductTemplate
    {
        public StoreProductType Type;

        public int ProductId;

        public string Description;

        public string UIDescription;

        public int  Cost;

        public int Number;

        //图标的资源路径
        public string Icon;
    }

    public class StoreTemplateManager : CsvTemplateReader
    {
        public Dictionary<int, StoreProductTemplate> GemStoreItemDict = new Dictionary<int, StoreProductTemplate>();
        public Dictionary<int, StoreProductTemplate> GoldStoreItemDict = new Dictionary<int, StoreProductTemplate>();

        protected override void OnCsvRead(CsvReader reader)
        {
            var fieldCount = reader.FieldCount;
            var headers = reader.GetFieldHeaders();
            while (reader.ReadNextRecord())
            {
                // Type, ProductId, Cost and Number go through int.Parse, so an empty or
                // non-numeric cell in any of them throws and stops the read at that row.
                StoreProductTemplate tempInfo = new StoreProductTemplate()
                {
                    Type = (StoreProductType) (int.Parse(reader["Type"])),
                    ProductId = int.Parse(reader["ProductId"]),
                    Description = reader["Description"],
                    UIDescription = reader["UIDescription"],
                    Cost = int.Parse(reader["Cost"]),
                    Number = int.Parse(reader["Number"]),
                    Icon = reader["Icon"]
                };
                AddItem(tempInfo);
            }
        }

        public void AddItem(StoreProductTemplate productItem)
        {
            // Only Gem goes to the gem dictionary; any other type, including values not named in
            // the enum, lands in GoldStoreItemDict.
            if (StoreProductType.Gem == productItem.Type)
            {
                // Indexer assignment rather than Add, so a repeated ProductId replaces the earlier
                // row instead of throwing.
                GemStoreItemDict[productItem.ProductId] = productItem;
            }
            else
            {
                GoldStoreItemDict[productItem.ProductId] = productItem;
            }
        }
    }
}
