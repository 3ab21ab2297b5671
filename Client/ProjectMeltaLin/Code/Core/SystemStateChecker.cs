/*
 * Tracks, for each SystemType, whether a game system should show a notice flag, and tells
 * subscribers whenever that flag is set. Awake fills the dictionary with one entry per enum value,
 * all false. Callers then register callbacks and call CheckSystemState. It picks a rule by system
 * type, reads player settings such as gold, guide progress and check counts, and writes the result
 * through SetSystemState. Some checks also mark a system as guided and save the player settings,
 * so the first check after the guide finishes can change what later checks return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Settings;
using Code.Control;
using UnityEngine;

namespace ProjectMeltaLin.Code.Core
{
    /// <summary>
    /// A notice flag plus an event raised on every assignment to NeedNotice, even when the value
    /// does not change.
    /// </summary>
    public class SystemStateInfo
    {
        private bool _needNotice = false;

        public bool NeedNotice
        {
            get { return _needNotice; }
            set
            {
                _needNotice = value;
                if (ChangeEvent != null)
                {
                    ChangeEvent(_needNotice);
                }
            }
        }
        
        public event Action<bool> ChangeEvent;
        
    }
    public class SystemStateChecker : MonoBehaviour
    {
        public static SystemStateChecker Instance { get; private set; }
        public Dictionary<SystemType, SystemStateInfo> SystemStateDict = new Dictionary<SystemType, SystemStateInfo>();

        private void Awake()
        {
            // Only the first instance fills the dictionary; a later instance keeps an empty one,
            // and lookups on it throw KeyNotFoundException.
            if (Instance == null)
            {
                Instance = this;
                
                List<SystemType> allTypes = Enum.GetValues(typeof(SystemType)).Cast<SystemType>().ToList();
                foreach (var type in allTypes)
                {
                    // The initializer sets NeedNotice before any callback can be attached, so no
                    // event fires here.
                    SystemStateDict.Add(type, new SystemStateInfo() {NeedNotice = false});
                }
            }
        }
        
        
        /// <summary>
        /// This method and the ones below index the dictionary directly, so they throw for a type
        /// missing from it; after Awake every enum value is present.
        /// </summary>
        public void RegisterSystemState(SystemType type, Action<bool> callback)
        {
            SystemStateDict[type].ChangeEvent += callback;
        }
        
        public void UnregisterSystemState(SystemType type, Action<bool> callback)
        {
            SystemStateDict[type].ChangeEvent -= callback;
        }

        public bool GetSystemState(SystemType type)
        {
            return SystemStateDict[type].NeedNotice;
        }
        
        public void SetSystemState(SystemType type, bool state)
        {
            var info = SystemStateDict[type];
            info.NeedNotice = state;
        }

        /// <summary>
        /// withAction matters only to the daily task and random box checks, where it counts the
        /// call as a visit; an enum value with no case here throws.
        /// </summary>
        public void CheckSystemState(SystemType type, bool withAction = false)
        {
            switch (type)
            {
                case SystemType.HelpSystem:
                case SystemType.WatchAdSystem:
                    CheckBasicSystem(type);
                    break;
                case SystemType.ClothesSystem:
                    CheckClothesSystem(type);
                    break;
                case SystemType.FaceSystem:
                case SystemType.ShapeSystem:
                case SystemType.GlassesSystem:
                case SystemType.HatSystem:
                case SystemType.ChatSystem:
                    CheckProductableSystem(type);
                    break;
                case SystemType.DailyTaskSystem:
                    CheckDailyTaskSystem(type, withAction);
                    break;
                case SystemType.RandomBoxSystem:
                    CheckRandomBoxSystem(type, withAction);
                    break;
                case SystemType.LotterySystem:
                    CheckLotterySystem(type);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        void CheckLotterySystem(SystemType type)
        {
            bool needNotice = false;
            // The notice turns on at 1000 gold: 999 gives false and 1000 gives true.
            if (PlayerSettings.Instance.Gold >= 1000)
            {
                needNotice = true;
            }

            SetSystemState(type, needNotice);
        }

        void CheckRandomBoxSystem(SystemType type, bool withAction = false)
        {
            var needNotice = false;
            RefreshDate date = PlayerSettings.Instance.AccessDateDict[RefreshDateType.RandomSkillDateType];
            // Counting the visit before the test clears the notice on that same call: CheckTimes 0
            // with withAction true becomes 1, so needNotice stays false. The lookup throws if this
            // refresh date type has no entry.
            if (withAction) date.CheckTimes++;

            if (PlayerSettings.Instance.GuideFinish && date.CheckTimes == 0)
            {
                needNotice = true;
            }

            SetSystemState(type, needNotice);
        }

        void CheckDailyTaskSystem(SystemType type, bool withAction = false)
        {
            var needNotice = false;
            
            RefreshDate date = PlayerSettings.Instance.AccessDateDict[RefreshDateType.DailyTaskDateType];
            // Same rule as the random box: the notice shows only while the guide is finished and
            // the check count is still 0.
            if (withAction) date.CheckTimes++;

            if (PlayerSettings.Instance.GuideFinish && date.CheckTimes == 0)
            {
                needNotice = true;
            }

            SetSystemState(type, needNotice);
        }
        
        /// <summary>
        /// Re-runs the check without withAction, so the flag reflects the new guided state at once.
        /// </summary>
        public void SetSystemGuided(SystemType type)
        {
            PlayerSettings.Instance.GuidedSystemMap[type] = true;
            PlayerSettings.Instance.SavePlayerSettings();
            CheckSystemState(type);
        }

        bool CheckBasicSystem(SystemType type)
        {
            var needNotice = false;
            if (PlayerSettings.Instance.GuideFinish)
            {
                bool isGuided = false;
                var exist = PlayerSettings.Instance.GuidedSystemMap.TryGetValue(type, out isGuided);
                // Unlike the other checks this stores false, so a basic system keeps its notice on
                // every check until SetSystemGuided marks it guided.
                if (!exist || !isGuided)
                {
                    PlayerSettings.Instance.GuidedSystemMap[type] = false;
                    PlayerSettings.Instance.SavePlayerSettings();
                    needNotice = true;
                }
                else
                {
                    needNotice = false;
                }
            }

            SetSystemState(type, needNotice);
            return needNotice;
        }

        bool CheckClothesSystem(SystemType type)
        {
            bool needNotice = false;
            if (PlayerSettings.Instance.GuideFinish)
            {
                bool isGuided = false;
                bool exist = PlayerSettings.Instance.GuidedSystemMap.TryGetValue(type, out isGuided);
                // The first check after the guide marks the system guided and shows the notice
                // once. Later checks show it only if a face, glasses, hat or chat product can be
                // bought.
                if (!exist || !isGuided)
                {
                    PlayerSettings.Instance.GuidedSystemMap[type] = true;
                    PlayerSettings.Instance.SavePlayerSettings();
                    needNotice = true;
                }
                else
                { 
                    // Shape is not among the child systems checked here.
                    List<SystemType> productList = new List<SystemType>
                    {
                        SystemType.FaceSystem, SystemType.GlassesSystem, SystemType.HatSystem, SystemType.ChatSystem
                    };
                    foreach (var childSystem in productList)
                    {
                        if (CheckProductPurchasable(childSystem, PlayerSettings.Instance.Gold))
                        {
                            needNotice = true;
                            break;
                        }
                    }
                }
            }
            SetSystemState(type, needNotice);

            return needNotice;
        }
        
        bool CheckProductableSystem(SystemType type)
        {
            bool needNotice = false;
            if (PlayerSettings.Instance.GuideFinish)
            {
                bool isGuided = false;
                bool exist = PlayerSettings.Instance.GuidedSystemMap.TryGetValue(type, out isGuided);
                // Same one-time notice as clothes; after that the notice depends on whether this
                // system's own products are affordable.
                if (!exist || !isGuided)
                {
                    needNotice = true;
                    PlayerSettings.Instance.GuidedSystemMap[type] = true;
                    PlayerSettings.Instance.SavePlayerSettings();
                }
                else
                {
                    if (CheckProductPurchasable(type, PlayerSettings.Instance.Gold))
                    {
                        needNotice = true;
                    }
                }
            }

            SetSystemState(type, needNotice);
            
            return needNotice;
        }

        /// <summary>
        /// Maps the system to its part type and looks for any product that is not yet owned and
        /// whose price fits in gold; systems without a part type return false. Example: with gold
        /// 500, an unowned product priced 500 gives true, and one priced 501 gives false.
        /// </summary>
        bool CheckProductPurchasable(SystemType type, int gold)
        {
            bool canBuy = false;
            PartType partType = PartType.ShapeType;
            switch (type)
            {
                case SystemType.FaceSystem:
                    partType = PartType.FaceType;
                    break;
                case SystemType.ShapeSystem:
                    partType = PartType.ShapeType;
                    break;
                case SystemType.GlassesSystem:
                    partType = PartType.GlassType;
                    break;
                case SystemType.HatSystem:
                    partType = PartType.HatType;
                    break;
                case SystemType.ChatSystem:
                    partType = PartType.ChatType;
                    break;
                default:
                    return false;
            }

            // A part type with no entry in the product table means nothing can be bought.
            if (!ProductSetting.Instance.ProductTypeDictionary.TryGetValue((int) partType, out var productDict))
            {
                canBuy = false;
            }
            else
            {
                foreach (var product in productDict.Values)
                {
                    if (!product.IsOwned && product.Price <= gold)
                    {
                        canBuy = true;
                        break;
                    }
                }
            }

            return canBuy;
        }
    }
}
