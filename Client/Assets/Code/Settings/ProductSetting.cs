/*
 * Keeps the player's product table in memory, keyed by product type and then by id, loads it from
 * two JSON files and saves ownership back. Load must run LoadItemList before LoadMyOwnedItemList,
 * because ownership entries are applied to products already in the table. New copies of type-1
 * products are merged into the existing entry through AddItem. CheckProductUpgrade then turns the
 * added count into a queued count animation, level-ups, master experience and
 * OnProductUpgradeEvent calls. One shared instance is created on first access to Instance.
 */
using Assets.Code.Settings.TemplateData;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Utils;
using Assets.Core;
using Code.Settings.TemplateData;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.Code.Settings
{
    /// <summary>
    /// 商品数据处理
    /// </summary>
    public class ProductSetting
    {
        private static ProductSetting _inst;

        /// <summary>
        /// 商品属性字典
        /// </summary>
        private Dictionary<int, Dictionary<int, ProductItem>> _productTypeDictionary = new Dictionary<int, Dictionary<int, ProductItem>>();

        /// <summary>
        /// Returns the live nested dictionary, not a copy, so callers see and can change the same
        /// table.
        /// </summary>
        public Dictionary<int, Dictionary<int, ProductItem>> ProductTypeDictionary
        {
            get { return _productTypeDictionary; }
        }

        private static string ProductListFileName = "ProductList.json";

        /// <summary>
        /// 我的拥有列表文件名
        /// </summary>
        private static string MyOwnedListFileName = "OwnedList.json";

        /// <summary>
        /// 商品升级事件
        /// </summary>
        public event Action<ProductItem> OnProductUpgradeEvent;


        /// <summary>
        /// 单例接口
        /// </summary>
        public static ProductSetting Instance
        {
            get
            {
                // Created on the first read and reused after that.
                if (_inst == null)
                {
                    _inst = new ProductSetting();
                }
                return _inst;
            }
        }

        /// <summary>
        /// 加载商品数据
        /// </summary>
        public void Load()
        {
            // Order matters: the owned list is applied to products that LoadItemList has already
            // put in the table. In the other order, every owned entry would be logged as not found
            // and skipped.
            LoadItemList();
            LoadMyOwnedItemList();
        }

        /// <summary>
        /// 保存商品数据
        /// </summary>
        public void Save()
        {
            // Only ownership data is written; the full product list is not saved back.
            SaveMyOwnedItemList();
        }

        /// <summary>
        /// 获取商品
        /// </summary>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public ProductItem GetProduct(int type, int id)
        {
            Dictionary<int, ProductItem> idDic;
            // Returns null when either the type or the id is unknown.
            if (!_productTypeDictionary.TryGetValue(type, out idDic))
            {
                return null;
            }

            ProductItem result;
            idDic.TryGetValue(id, out result);
            return result;
        }

        /// <summary>
        /// 读取所有商品列表
        /// </summary>
        private void LoadItemList()
        {
            var result = GameSettings.ReadFileInPersistentOrDefault(ProductListFileName);

            // Each entry goes through AddItem, so type-1 entries also get their ShapeInfo resolved
            // there. A repeated type-1 id adds its Count to the first entry instead of replacing
            // it.
            var itemList = JsonConvert.DeserializeObject<List<ProductItem>>(result);
            foreach (var item in itemList)
            {
                AddItem(item);
            }

        }

        /// <summary>
        /// 加载自己已经拥有的商品列表
        /// </summary>
        private void LoadMyOwnedItemList()
        {
            var result = GameSettings.ReadFileInPersistentOrDefault(MyOwnedListFileName);
            var simpleItemList = JsonConvert.DeserializeObject<List<SimpleProductItem>>(result);
            foreach (var simpleItem in simpleItemList)
            {
                // An owned entry whose product is not in the table is logged and skipped, not
                // created.
                var productItem = GetProduct(simpleItem.Type, simpleItem.Id);
                if (productItem == null)
                {
                    Logger.LogWarningFormat("product not found, but owned, type={0}, id={1}", simpleItem.Type, simpleItem.Id);
                    continue;
                }

                productItem.IsOwned = true;
                // Level and Count are copied as saved, and no upgrade check runs here. A count at
                // or above the upgrade need therefore stays until the next increase.
                productItem.Level = simpleItem.Level;
                productItem.Count = simpleItem.Count;

                // An owned level-1 product is not left at zero: a saved Count of 0 becomes 1.
                if (productItem.Level == 1 && productItem.Count == 0)
                {
                    productItem.Count = 1;
                }
            }
        }

        /// <summary>
        /// 保存自己已经拥有的商品列表
        /// </summary>
        private void SaveMyOwnedItemList()
        {
            var myOwnedList = new List<SimpleProductItem>();
            foreach (var kv in _productTypeDictionary)
            {
                var dV = kv.Value;

                // Keeps only owned products from every type, each converted to SimpleProductItem
                // for the file.
                var items = dV.Values.Where(item => item.IsOwned).Select(item => (SimpleProductItem)item);
                myOwnedList.AddRange(items);
            }

            var resultString = JsonConvert.SerializeObject(myOwnedList);
            GameSettings.WriteFileInPersistent(MyOwnedListFileName, resultString);
        }

        /// <summary>
        /// 增加商品
        /// </summary>
        /// <param name="item"></param>
        private void AddItem(ProductItem item)
        {
            Dictionary<int, ProductItem> idDictionary;
            // Creates the inner id table the first time a type is seen.
            if (!_productTypeDictionary.TryGetValue(item.Type, out idDictionary))
            {
                idDictionary = new Dictionary<int, ProductItem>();
                _productTypeDictionary[item.Type] = idDictionary;
            }

            // Type-1 products accumulate: the first one stored becomes the entry, and later ones
            // only add their Count. For a new id, increment is set to 0 because the stored item
            // already carries its own Count, so CheckProductUpgrade only resolves ShapeInfo.
            // Example: a stored Count of 3 and an incoming Count of 2 give increment 2, which
            // marks the entry owned and passes 2 on.
            if (item.Type == 1)
            {

                ProductItem existItem;
                idDictionary.TryGetValue(item.Id, out existItem);
                int increment = item.Count;

                if (existItem == null)
                {
                    idDictionary[item.Id] = item;
                    existItem = item;
                    increment = 0;
                }

                if (increment > 0)
                {
                    existItem.IsOwned = true;
                }
                CheckProductUpgrade(existItem, increment);
            }
            else
            {
                // Other types are replaced outright, so the latest item with a given id wins.
                idDictionary[item.Id] = item;
            }
        }

        /// <summary>
        /// 根据商品id增加商品数据
        /// </summary>
        /// <param name="itemId"></param>
        /// <param name="num"></param>
        public void AddShapeByItemId(int itemId, int num)
        {
            // Both lookups must succeed; a missing item row or shape row is logged and nothing is
            // added.
            ItemInfoTemplate item = TemplateDataManager.ItemTemplateManager.Get(itemId);
            if (item == null)
            {
                Logger.LogWarningFormat("item not found, id={0}, item.csv", itemId);
                return;
            }

            ShapeInfoTemplate info = TemplateDataManager.ShapeInfoTemplateManager.GetByItemId(itemId);
            if (info == null)
            {
                Logger.LogWarningFormat("shape info not found, itemid={0}, ShapeInfo.csv", itemId);
                return;
            }

            // The product id is the shape id, not the item id, and Type comes from the shape row,
            // so the merge in AddItem works on type and shape id.
            ProductItem newItem = new ProductItem()
            {
                Count = num,
                Id = info.ShapeId,
                Type = info.Type,
                IsOwned = true
            };

            AddItem(newItem);
            Logger.LogFormat("shape item added, itemid={0}, shapeid={1}, type={2}, num={3}", itemId, info.ShapeId, info.Type, num);
        }

        /// <summary>
        /// 检查商品数据是否要升级
        /// </summary>
        /// <param name="item"></param>
        private void CheckProductUpgrade(ProductItem item, int countIncreament)
        {
            //添加的时候刷新商品模型数据
            if (item.ShapeInfo == null)
            {
                // ShapeInfo is resolved once and kept on the item, so later calls skip the lookup.
                item.ShapeInfo = TemplateDataManager.ShapeInfoTemplateManager.GetByShapeIdType(item.Id, item.Type);
            }

            if (item.ShapeInfo == null)
            {
                Logger.LogWarningFormat("no shape info found, cannot check upgrade info, shape id={0}, type={1}", item.Id, item.Type);
                return;
            }

            // Upgrade rows are keyed by the shape's quality and the item's current level; without
            // a row, the count is left untouched.
            ShapeUpgradeInfoTemplate upgradeInfo = TemplateDataManager.ShapeUpgradeTemplateManager.Get(item.ShapeInfo.Quality, item.Level);
            if (upgradeInfo == null)
            {
                Logger.LogWarningFormat("no shape upgrade info found, cannot check upgrade info, shape id={0}, type={1}, quality={2}", item.Id, item.Type, item.ShapeInfo.Quality);
                return;
            }

            //产生碎片获得事件，增加数字显示UI
            if (countIncreament > 0)
            {
                // The event records the count before the increase and the need for the current
                // level. A zero or negative increment returns in the else branch, after ShapeInfo
                // is filled but without changing Count.
                AnimationEventManager.Instance.AddAnimateEvent(new HeroCountAnimateEvent()
                {
                    Type = AnimateEventType.HeroCountChange,
                    ChangedValue = countIncreament,
                    PrevValue = item.Count,
                    PrevMaxValue = upgradeInfo.UpgradeNeedNum,
                    ItemId = item.Id,
                    ItemType = item.Type
                });
            }
            else
            {
                return;
            }

            item.Count += countIncreament;

            // Loops so one large increase can pass several levels. Each pass needs a row for the
            // next level; without one, the item stays at its level with Count at or above the
            // need. Example: need 10 at level 1 and 20 at level 2, Count 8 plus 25 is 33. That
            // gives level 2 with 23 left, then level 3 with 3 left if a level-3 row exists, else
            // level 2 with 23.
            while (item.Count >= upgradeInfo.UpgradeNeedNum)
            {
                //先找是否有能升级
                var nextInfo = TemplateDataManager.ShapeUpgradeTemplateManager.Get(item.ShapeInfo.Quality, item.Level + 1);
                if (nextInfo == null)
                {
                    break;
                }

                //升级
                Logger.LogFormat("shape upgrade, shape id={0}, type={1}, need={2}, own={3}, oldlevel={4}, new={5}",
                    item.Id, item.Type, upgradeInfo.UpgradeNeedNum, item.Count, item.Level, item.Level + 1);
                item.Level++;
                // The need and MasterLevelExp come from the row of the level being left, before
                // upgradeInfo moves on to nextInfo.
                item.Count -= upgradeInfo.UpgradeNeedNum;

                //增加等级经验值
                MasterLevelInfo.Instance.AddExp(upgradeInfo.MasterLevelExp);

                //获取下一级
                upgradeInfo = nextInfo;

                //事件
                if (OnProductUpgradeEvent != null)
                {
                    // Raised once per level gained, after Level and Count are updated.
                    OnProductUpgradeEvent(item);
                }
            }
        }
    }
}
