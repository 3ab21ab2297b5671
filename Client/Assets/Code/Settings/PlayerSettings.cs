/*
 * Holds the main player save: currencies, best score, avatar choices with separate preview copies,
 * guide flags, ad state and per-type daily refresh dates. All of it is serialized as one object to
 * PlayerData.dat under DataSavePath. LoadSettings builds the singleton once, loads tasks, free
 * gifts, store, chat and master level from their own files, then rewrites the main file;
 * SaveSettings writes every one of these stores. In AddItem and SpendItem, item ids 1, 2 and 3 go
 * to gold, gems and master experience, and other ids are resolved through the item template table.
 * CheckRefreshDate runs per-type callbacks once the calendar day changes.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Models.Task;
using Assets.Code.Settings;
using Assets.Code.Settings.TemplateData;
using Assets.Code.Utils;
using Assets.Code.Views.FloatingWindow;
using Assets.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ProjectMeltaLin.Code.Core;
using UnityEngine;

namespace Assets.Code.Settings
{
    /// <summary>
    /// 玩家设置数据，玩家存档
    /// </summary>
    #region 玩家存档
    public delegate void RefreshDateEventHandler();

    /// <summary>
    /// Only CheckTimes and RefreshDateTime are written; RefreshAction is runtime-only, so any
    /// callback must be assigned again after every load.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class RefreshDate
    {
        [NonSerialized]
        public RefreshDateEventHandler RefreshAction;
        [JsonProperty]
        public int CheckTimes;
        [JsonProperty]
        public DateTime RefreshDateTime;
    }
    public class PlayerSettings
    {
        /// <summary>
        /// Full path written through FileHelper; the task, free-gift and store names below are
        /// relative and passed to their managers.
        /// </summary>
        private static string SaveFileName = GameSettings.DataSavePath + "/PlayerData.dat";
        private static string TaskFileName = "Task.json";
        private static string FreeGiftFileName = "FreeGift.json";
        private static string StoreFileName = "Store.json";
        /// <summary>
        /// Stays null until Instance or LoadSettings creates it; LoadSettings replaces it with the
        /// deserialized copy.
        /// </summary>
        private static PlayerSettings _inst = null;

        public Dictionary<SystemType, bool> GuidedSystemMap;
        public bool          SoundMute;
        public bool          EffectMute;

        public bool NotifyOpened;

        public string LanguageCode;

        public int GameFinishCount = 0;
        public int RateRefuseCount = 0;
        public bool GuideFinish;
        public bool GuideLotteryFinish;
        /// <summary>
        /// The managers are left out of this object's JSON and are saved to their own files by
        /// LoadSettings and SaveSettings.
        /// </summary>
        [NonSerialized]
        public Models.Task.TaskManager TaskManager = new Models.Task.TaskManager();
        [NonSerialized]
        public Models.Task.TaskManager FreeGiftManager = new Models.Task.FreeGiftManager();
        [NonSerialized]
        public StoreManager StoreManage = new StoreManager();

        public string PlayerUID = string.Empty;                                       // 玩家uid
        private string _serverId = string.Empty;

        public string Location = String.Empty;

        private string _name = string.Empty;
        public int ShowAdsLeftCount = 5;
        /// <summary>
        /// Handlers run only when the value set is true, including repeated true assignments.
        /// </summary>
        public bool IsAdsRemoved
        {
            get { return _isAdsRemoved; }
            set
            {
                _isAdsRemoved = value;
                if (value && OnAdsRemoved != null)
                    OnAdsRemoved();
            }
        }

        private bool _isAdsRemoved;

        [JsonProperty]
        public Dictionary<RefreshDateType, RefreshDate> AccessDateDict = new Dictionary<RefreshDateType, RefreshDate>();

        public event Action<int> OnGoldChanged;
        public event Action<int> OnGemChanged;
        public event Action<int> OnShapeChanged;
        public event Action<int> OnFaceChanged;
        public event Action<int> OnHatChanged;
        public event Action<int> OnGlassChanged;
        public event Action OnAdsRemoved;
        public int BestScore = 0;        // 最佳记录
        private int _gold = 0;        // 金币
        private int _gem = 0;        

        public int SkillRandomCount = 0;

        public bool StaticJoystick;
        private int _shapeId = 1;        // 外形id
        private int _faceId = 1;        // 脸id
        // 帽子，眼镜
        private int _accessoryHatId = 1;
        private int _accessoryGlassId = 1;

        // 试戴
        private int _previewShapeId = 1;
        private int _previewFaceId = 1;
        private int _previewHatId = 1;
        private int _previewGlassId = 1;

        public bool AlreadyGiveFirstLotteryBonus = false;   // 已经赠送过第一个抽奖道具

        /// <summary>
        /// Every SystemType starts unguided and every RefreshDateType gets an entry stamped now, so
        /// lookups by these enums find a key on a fresh save.
        /// </summary>
        public PlayerSettings()
        {
            ShowAdsLeftCount = 5;
            GuidedSystemMap = new Dictionary<SystemType, bool>();
            var systemTypes = Enum.GetValues(typeof(SystemType));
            foreach (SystemType t in systemTypes)
            {
                GuidedSystemMap.Add(t, false);
            }

            var refreshDateTypes = Enum.GetValues(typeof(RefreshDateType));
            foreach (RefreshDateType t in refreshDateTypes)
            {
                RefreshDate newRefreshDate = new RefreshDate() { RefreshDateTime = DateTime.Now };
                AccessDateDict.Add(t, newRefreshDate);
            }
        }

        /// <summary>
        /// The change event fires before the field is written and carries the new value. ShapeId
        /// and PreviewShapeId share OnShapeChanged, as do the face, hat and glass pairs.
        /// </summary>
        public int ShapeId
        {
            set
            {
                if (_shapeId != value && OnShapeChanged != null)
                    OnShapeChanged(value);
                _shapeId = value;
            }
            get
            {
                return _shapeId;
            }
        }

        public int PreviewShapeId
        {
            set
            {
                if (_previewShapeId != value && OnShapeChanged != null)
                    OnShapeChanged(value);
                _previewShapeId = value;
            }
            get
            {
                return _previewShapeId;
            }
        }

        public int FaceId
        {
            set
            {
                if (_faceId != value && OnFaceChanged != null)
                    OnFaceChanged(value);
                _faceId = value;
            }
            get
            {
                return _faceId;
            }
        }

        public int PreviewFaceId
        {
            set
            {
                if (_previewFaceId != value && OnFaceChanged != null)
                    OnFaceChanged(value);
                _previewFaceId = value;
            }
            get
            {
                return _previewFaceId;
            }
        }

        public int HatId
        {
            set
            {
                if (_accessoryHatId != value && OnHatChanged != null)
                    OnHatChanged(value);
                _accessoryHatId = value;
            }
            get
            {
                return _accessoryHatId;
            }
        }

        public int PreviewHatId
        {
            set
            {
                if (_previewHatId != value && OnHatChanged != null)
                    OnHatChanged(value);
                _previewHatId = value;
            }
            get
            {
                return _previewHatId;
            }
        }

        public int GlassId
        {
            set
            {
                if (_accessoryGlassId != value && OnGlassChanged != null)
                    OnGlassChanged(value);
                _accessoryGlassId = value;
            }
            get
            {
                return _accessoryGlassId;
            }
        }

        public int PreviewGlassId
        {
            set
            {
                if (_previewGlassId != value && OnGlassChanged != null)
                    OnGlassChanged(value);
                _previewGlassId = value;
            }
            get
            {
                return _previewGlassId;
            }
        }

        public string ServerId
        {
            set {
                _serverId = value;
            }
            get
            {
                return _serverId;
            }
        }

        public string Name
        {
            set
            {
                _name = value;

            }
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gold and Gem raise their events after the write, and only on an actual change.
        /// </summary>
        public int Gold
        {
            set
            {
                if (_gold != value)
                {
                    _gold = value;
                    if (OnGoldChanged != null)
                        OnGoldChanged(_gold);
                }
            }

            get
            {
                return _gold;
            }
        }

        public int Gem
        {
            set
            {
                if (_gem != value)
                {
                    _gem = value;
                    if (OnGemChanged != null)
                        OnGemChanged(_gem);
                }
            }

            get
            {
                return _gem;
            }
        }

        private void AddGold(int gold)
        {
            // 金币增加
            Gold += gold;
            // PrevValue is rebuilt after the add: 100 gold plus 30 makes Gold 130 and PrevValue
            // 100. The whole save is then written at once.
            AnimationEventManager.Instance.AddAnimateEvent(new AnimateEvent()
            {
                Type = AnimateEventType.CoinChange,
                PrevValue = Gold - gold,
                ChangedValue = gold,
            });
            SaveSettings();
        }

        private void AddGem(int gem)
        {
            // 宝石增加
            Gem += gem;
            AnimationEventManager.Instance.AddAnimateEvent(new AnimateEvent()
            {
                Type = AnimateEventType.GemChange,
                PrevValue = Gem - gem,
                ChangedValue = gem,
            });
            SaveSettings();
        }

        /// <summary>
        /// 存档单例
        /// </summary>
        public static PlayerSettings Instance
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new PlayerSettings();
                }
                return _inst;
            }
        }

        /// <summary>
        /// 加载存档，只会执行一次
        /// </summary>
        public static void LoadSettings()
        {
            // An existing save is deserialized and its preview ids reset to the equipped ones;
            // otherwise a default object is built.
            if (System.IO.File.Exists(SaveFileName))
            {
                string json = FileHelper.ReadFile(SaveFileName, true);
                PlayerSettings settings = JsonConvert.DeserializeObject<PlayerSettings>(json);
                _inst = settings;
                _inst.LoadAvatarSettings();
            }
            else
            {
                _inst = new PlayerSettings();
            }

            // Must come before the loads below, because MasterLevelInfo.Load indexes
            // AccessDateDict by RefreshDateType directly, and an older save may lack a newer
            // type's key.
            _inst.CheckAccessDict();
            _inst.TaskManager.Load(TaskFileName, RefreshDateType.DailyTaskDateType);
            _inst.FreeGiftManager.Load(FreeGiftFileName, RefreshDateType.FreeGiftDateType);
            _inst.StoreManage.Load(StoreFileName);
            PlayerChatSetting.Instance.Load();
            MasterLevelInfo.Instance.Load();

            // Writes the main file back, so a first run leaves a save on disk.
            _inst.SavePlayerSettings();
        }

        /// <summary>
        /// Adds a now-stamped entry for each RefreshDateType missing from the loaded dictionary;
        /// existing entries keep their dates.
        /// </summary>
        public void CheckAccessDict()
        {
            RefreshDate refreshDate;
            var refreshDateTypes = Enum.GetValues(typeof(RefreshDateType));
            foreach (RefreshDateType t in refreshDateTypes)
            {
                if (!_inst.AccessDateDict.TryGetValue(t, out refreshDate))
                {
                    RefreshDate newRefreshDate = new RefreshDate() { RefreshDateTime = DateTime.Now };
                    AccessDateDict.Add(t, newRefreshDate);
                }
            }
        }

        /// <summary>
        /// 保存存档
        /// </summary>
        public void SaveSettings()
        {
            // Writes the main save, products, chat and master level, then the three manager files.
            SavePlayerSettings();
            ProductSetting.Instance.Save();
            PlayerChatSetting.Instance.Save();
            MasterLevelInfo.Instance.Save();

            _inst.TaskManager.Save(TaskFileName);
            _inst.FreeGiftManager.Save(FreeGiftFileName);
            _inst.StoreManage.Save(StoreFileName);
        }

        public void SavePlayerSettings()
        {
            // Committing previews first means the serialized equipped ids only change to items the
            // player owns.
            SavePreviewAvatarSettings();
            string json = JsonConvert.SerializeObject(this);
            FileHelper.WriteFile(SaveFileName, json, true);
        }

        public void LoadAvatarSettings()
        {
            PreviewShapeId = _shapeId;
            PreviewFaceId = _faceId;
            PreviewHatId = _accessoryHatId;
            PreviewGlassId = _accessoryGlassId;
        }

        public void SavePreviewAvatarSettings()
        {
            // 保存外形
            if (ShapeId != _previewShapeId && CheckItemOwned(1, _previewShapeId))
            {
                ShapeId = _previewShapeId;
            }
            else
                PreviewShapeId = _shapeId;

            if (FaceId != _previewFaceId && CheckItemOwned(2, _previewFaceId))
            {
                FaceId = _previewFaceId;
            }
            else
                PreviewFaceId = _faceId;

            if (HatId != _previewHatId && CheckItemOwned(3, _previewHatId))
            {
                HatId = _previewHatId;
            }
            else
                PreviewHatId = _accessoryHatId;

            if (GlassId != _previewGlassId && CheckItemOwned(4, _previewGlassId))
            {
                GlassId = _previewGlassId;
            }
            else
                PreviewGlassId = _accessoryGlassId;
        }

        /// <summary>
        /// 获取某项产品拥有状态
        /// </summary>
        public bool CheckItemOwned(int type, int id)
        {
            // Unknown products count as not owned.
            ProductItem item = ProductSetting.Instance.GetProduct(type, id);
            if (item != null && item.IsOwned)
                return true;

            return false;
        }

        /// <summary>
        /// 购买某项产品
        /// </summary>
        public BuyItemError BuyItem(int type, int id)
        {
            ProductItem item = ProductSetting.Instance.GetProduct(type, id);
            if (item == null)
            {
                return BuyItemError.ItemNotFound;
            }
            if (item.IsOwned)
            {
                return BuyItemError.AlreadyOwned;
            }

            // Checks run in order: not found, already owned, then payment. The price is always
            // charged in item 1, and ownership is set and saved only after payment succeeds.
            var result = SpendItem(1, item.Price);
            if (!result)
            {
                return BuyItemError.NotEnoughMoney;
            }
            item.IsOwned = true;

            Logger.LogFormat("buy item ok, type:{0}, id{1}", type, id);
            SaveSettings();
            return BuyItemError.OK;
        }

        public void AddItem(int itemId, int num)
        {
            // Non-positive amounts are dropped before any dispatch.
            if (num <= 0)
                return;
            bool ret = true;
            switch (itemId)
            {

                case 1:
                    AddGold(num);
                    break;
                case 2:
                    AddGem(num);
                    break;
                case 3:
                    MasterLevelInfo.Instance.AddExp(num);
                    break;
                default:
                    var item = Settings.TemplateData.TemplateDataManager.ItemTemplateManager.Get(itemId);
                    if(item == null )
                    {
                        Logger.LogWarningFormat("item add fail, item id found in item.csv, item id={0}", itemId);
                        ret = false;
                    }
                    else
                    {
                        // A skill item is added once whatever num is, while a skin passes num
                        // along.
                        if (item.Type == ItemType.SkillItem)
                        {
                            SkillItemManager.Instance.AddSkillByItemId(itemId);
                        }
                        else if(item.Type == ItemType.Skin)
                        {
                            ProductSetting.Instance.AddShapeByItemId(itemId, num);
                        }
                        else
                        {
                            Logger.LogWarningFormat("item add fail, item type is unkown, item id={0}, type={1}", itemId, item.Type);
                            ret = false;
                        }
                    }
                    break;
            }
            // result is false only when the template is missing or its type is neither skill item
            // nor skin.
            Logger.LogFormat("add item, id={0}, num={1}, result={2}", itemId, num, ret);
        }

        public bool SpendItem(int itemId, int num)
        {
            // Nothing to spend counts as success.
            if (num <= 0)
                return true;

            bool enough = false;
            switch (itemId)
            {
                case 1:
                    if (Gold >= num)
                    {
                        Gold -= num;
                        enough = true;
                    }
                    break;
                case 2:
                    if (Gem >= num)
                    {
                        Gem -= num;
                        enough = true;
                    }
                    break;
            }

            // Only ids 1 and 2 can be spent; any other id takes this failure path too. The notice
            // names gems for every id except 1, and both the floating notice and the purchase
            // window open.
            if (!enough)
            {
                {
                    var context = new FloatingWindowContext();
                    context.BackgroundType = FloatingWindowType.Green;
                    context.Content = (itemId == 1 ? "操作失败，金币不够" : "操作失败，宝石不够");
                    context.FloatingSpeed = 10;
                    context.WaitTimeOut = 2;
                    WindowManager.Instance.OpenWindow("FloatingWindow", null, null, context);
                }

                {
                    WindowManager.Instance.OpenWindow("PurchaseGoldWindow");
                }
            }

            return enough;
        }

        public bool Lottery( int quality, out List<SimpleItemNum> winItemList)
        {
            var lotteryInfo = TemplateDataManager.LotteryInfoTemplateManager.GetByQuality(quality);
            winItemList = null;
            if (lotteryInfo == null)
            {
                Logger.LogErrorFormat("cannot find lottery info for quality={0}", quality);
                return false;
            }
            // The drop is rolled before paying, so a roll that yields nothing costs the player
            // nothing.
            var dropItem = GameSettings.DropManager.RandomDrop(lotteryInfo.DropBagId);
            if (dropItem == null)
            {
                Logger.LogWarningFormat("no item is dropped...");
                return false;
            }

            // Only the first cost entry is charged.
            var cost = lotteryInfo.Cost[0];
            bool spendRet = SpendItem(cost.ItemId, cost.Num);
            if (!spendRet)
            {
                Logger.LogWarningFormat("Not enough money to lottery");
                return false;
            }

            // 第一次抽奖改为从更高品质中掉落
            if (!AlreadyGiveFirstLotteryBonus && quality == 1)
            {
                // This quality 2 draw happens after payment. The flag is set only when the draw
                // yields an item, so later quality 1 draws retry the bonus until it lands.
                lotteryInfo = TemplateDataManager.LotteryInfoTemplateManager.GetByQuality(quality + 1);
                if (lotteryInfo != null)
                {
                    var item = GameSettings.DropManager.RandomDrop(lotteryInfo.DropBagId);
                    if (item != null)
                    {
                        dropItem = item;
                        AlreadyGiveFirstLotteryBonus = true;
                        Logger.LogFormat("first lottery bonus!");
                    }
                }
            }

            Logger.LogFormat("spend:{0}:{1}, drop item: item id={2}", cost.ItemId, cost.Num, dropItem.GetDropItemId());
            winItemList = new List<SimpleItemNum>();
            // Every win is one item of count 1, both reported to the caller and granted through
            // AddItem.
            winItemList.Add(new SimpleItemNum() { ItemId = dropItem.GetDropItemId(), Num = 1 });

            AddItem(dropItem.GetDropItemId(), 1);

            return true;
        }

        public void CheckRefreshDate(RefreshDateType type)
        {
            var nowDate = DateTime.Now;
            Logger.LogFormat("Refresh " + type);

            var refreshDate = AccessDateDict[type];
            // Compares calendar days, not elapsed hours, and takes the absolute value. A last
            // refresh at 23:50 and now 00:10 the next day gives 1 and refreshes, as does a clock
            // set back a day.
            if (Mathf.Abs((nowDate.Date - refreshDate.RefreshDateTime.Date).Days) >= 1)
            {
                refreshDate.CheckTimes = 0;

                if (refreshDate.RefreshAction != null)
                {
                    refreshDate.RefreshAction();
                }

                refreshDate.RefreshDateTime = nowDate;
            }
        }
    }
    #endregion

    #region 产品类
    public class ProductItem
    {
        public int Type;
        public int Id;
        public int Price;
        public int Level;
        /// <summary>
        /// IsOwned and IsFull are marked NonSerialized, so they are not part of this object's
        /// serialized form.
        /// </summary>
        [NonSerialized]
        public bool IsOwned;
        public int Count;
        [NonSerialized]
        public bool IsFull;            // 是否已经集满，此状态暂时不保存
        public global::Code.Settings.TemplateData.ShapeInfoTemplate ShapeInfo;
        public ProductItem() { }

        /// <summary>
        /// Keeps only the fields SimpleProductItem has, dropping Price, ShapeInfo and the flags.
        /// </summary>
        public static explicit operator SimpleProductItem(ProductItem a)
        {
            return new SimpleProductItem()
            {
                Id = a.Id,
                Type = a.Type,
                Level = a.Level,
                Count = a.Count,
            };
        }
    }

    public class SimpleProductItem
    {
        public int Type;
        public int Id;
        public int Count;
        /// <summary>
        /// Level is 1 when a source leaves it unset.
        /// </summary>
        public int Level = 1;
    };

    #endregion

}
