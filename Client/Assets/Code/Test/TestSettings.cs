/*
 * Test MonoBehaviour that on Start loads player settings and logs every ProductItem in
 * ProductSetting's nested dictionary, then reads the Configs/FaceConfig JSON from Resources into
 * AttachConfig entries keyed by int and logs entry 1. TestBuy grants 1000 gold before attempting a
 * purchase and logs the resulting BuyItemError, and TestSave writes player settings.
 */
using System.Collections.Generic;
using Assets.Code.Models;
using Assets.Code.Settings;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Code.Test
{
    public class TestSettings: MonoBehaviour
    {
        void Start()
        {
            PlayerSettings.LoadSettings();
            Logger.LogFormat("start here");
            Dictionary<int, Dictionary<int, ProductItem>> productTypeDictionary =
                ProductSetting.Instance.ProductTypeDictionary;
            // The outer loop walks the outer dictionary, and the inner loop logs each ProductItem
            // it holds.
            foreach (KeyValuePair<int, Dictionary<int,ProductItem>> keyValuePair in productTypeDictionary)
            {
                foreach (KeyValuePair<int,ProductItem> keyValuePair1 in keyValuePair.Value)
                {
                    ProductItem productItem = keyValuePair1.Value;
                    Logger.LogFormat("product type={0}, id={1}, price={2}, owned={3}", productItem.Type, productItem.Id, productItem.Price, productItem.IsOwned);
                }
            }
            LoadPrefabs();
        }

        void Update()
        {
        }

        private void TestBuy()
        {
            PlayerSettings.Instance.Gold += 1000;
            BuyItemError error = PlayerSettings.Instance.BuyItem(1, 3);
            // None means the purchase went through; any other value is logged as the failure
            // reason.
            if (error == BuyItemError.None)
            {
                Logger.LogFormat("buy item ok");
            }
            else
            {
                Logger.LogFormat("fail to buy item, info={0}", error);
            }
        }

        private void TestSave()
        {
            PlayerSettings.Instance.SaveSettings();
        }

        private void LoadPrefabs()
        {
             // Resources.Load returns null when no TextAsset exists at that path, and reading text
             // below would then throw.
             var configTxt = Resources.Load<TextAsset>("Configs/FaceConfig");
            string data = configTxt.text;
            // Json.NET turns the JSON object's property names into the int keys.
            Dictionary<int, AttachConfig> configItems = JsonConvert.DeserializeObject<Dictionary<int, AttachConfig>>(data);
            // Indexing key 1 throws KeyNotFoundException if the JSON has no entry for 1.
            Logger.LogFormat("key {0} value {1}",configItems[1].AttachImage,configItems[1].Prefabs["Eye"]);
        }

        private void TestPrefabs()
        {
        }
    }
}
