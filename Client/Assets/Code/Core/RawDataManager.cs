/*
 * Loads avatar attachment and chat configuration from JSON files and serves lookups with
 * fallbacks. Init must run before any getter, since the dictionaries stay null until then. Face
 * and shape lookups fall back to the first loaded entry, glass and hat lookups to the shared
 * DefaultConfig, and chat lookups to null, all through GetOrDefault.
 */
using Assets.Code.Models;
using System;
using System.Collections.Generic;
using Assets.Code.Settings;
using Newtonsoft.Json;
using System.Linq;
using Assets.Code.Utils;

namespace Assets.Code.Core
{
    public class RawDataManager
    {
        /// <summary>
        /// This single shared instance is returned for every missing glass or hat key, so any
        /// change made to it is seen by all callers.
        /// </summary>
        public static readonly AttachConfig DefaultConfig = new AttachConfig();

        private Dictionary<int, ChatConfig> _chatConfigs;

        /// <summary>
        /// Index from EventId to the same ChatConfig objects held in _chatConfigs, filled during
        /// Init.
        /// </summary>
        private Dictionary<String, ChatConfig> _dictionaryEventId2Config = new Dictionary<String, ChatConfig>();


        #region Dictionaries from config file
        private Dictionary<int, AttachConfig> FaceConfig
        {
            get;
            set;
        }
        private Dictionary<int, AttachConfig> ShapeConfig
        {
            get;
            set;
        }

        private Dictionary<int, AttachConfig> GlassConfig
        {
            get;
            set;
        }

        private Dictionary<int, AttachConfig> HatConfig
        {
            get;
            set;
        }

        #endregion

        private RawDataManager() { }
        private static RawDataManager _inst = null;
        /// <summary>
        /// Created on first access; construction loads nothing until Init is called.
        /// </summary>
        public static RawDataManager Instance
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new RawDataManager();
                }
                return _inst;
            }
        }

        /// <summary>
        /// Every file is read through GameSettings.ReadFileInPersistentOrDefault, and calling Init
        /// again replaces the config dictionaries.
        /// </summary>
        public void Init()
        {
            LoadFaceConfig();
            LoadShapeConfig();
            LoadAccessoryConfig();            
        }

        public AttachConfig GetFaceConfig(int key)
        {
            // Falls back to the first entry the dictionary enumerates; for an empty dictionary
            // FirstOrDefault yields a default pair, so the result is null.
            return GetOrDefault<int, AttachConfig>(FaceConfig, key, FaceConfig.FirstOrDefault().Value);
        }

        public AttachConfig GetShapeConfig(int key)
        {
            return GetOrDefault<int, AttachConfig>(ShapeConfig, key, ShapeConfig.FirstOrDefault().Value);
        }

        public AttachConfig GetGlassConfig(int key)
        {
            return GetOrDefault<int, AttachConfig>(GlassConfig, key, DefaultConfig);
        }
        public AttachConfig GetHatConfig(int key)
        {
            return GetOrDefault<int, AttachConfig>(HatConfig, key, DefaultConfig);
        }

        public ChatConfig GetChatConfig(int key)
        {
            return GetOrDefault<int, ChatConfig>(_chatConfigs, key, null);
        }

        public ChatConfig GetChatConfigByEventId(String eventId)
        {
            return GetOrDefault<String, ChatConfig>(_dictionaryEventId2Config, eventId, null);
        }

        private void LoadFaceConfig()
        {
            string content = GameSettings.ReadFileInPersistentOrDefault("FaceConfig.json");
            FaceConfig = JsonConvert.DeserializeObject<Dictionary<int, AttachConfig>>(content);
        }

        private void LoadShapeConfig()
        {
            string content = GameSettings.ReadFileInPersistentOrDefault("ShapeConfig.json");
            ShapeConfig = JsonConvert.DeserializeObject<Dictionary<int, AttachConfig>>(content);
        }

        /// <summary>
        /// Load Glass Config and Hat Config.
        /// </summary>
        private void LoadAccessoryConfig()
        {
            string content = GameSettings.ReadFileInPersistentOrDefault("GlassConfig.json");
            GlassConfig = JsonConvert.DeserializeObject<Dictionary<int, AttachConfig>>(content);
            string hat = GameSettings.ReadFileInPersistentOrDefault("HatConfig.json");
            HatConfig = JsonConvert.DeserializeObject<Dictionary<int, AttachConfig>>(hat);

            // Chat configs are loaded here too. Each entry is then indexed by EventId: a later
            // entry overwrites an earlier one with the same EventId, and a null EventId throws.
            string chat = GameSettings.ReadFileInPersistentOrDefault("ChatConfig.json");
            _chatConfigs = JsonConvert.DeserializeObject<Dictionary<int, ChatConfig>>(chat);
            foreach (var item in _chatConfigs)
            {
                _dictionaryEventId2Config[item.Value.EventId] = item.Value;
            }
        }

        /// <summary>
        /// Treats both an absent key and a stored null value as a miss and returns defaultt; a null
        /// dict throws.
        /// </summary>
        private T GetOrDefault<TK, T>(Dictionary<TK, T> dict, TK key, T defaultt) where T : class
        {
            T rlt;
            dict.TryGetValue(key, out rlt);
            if (rlt == null)
            {
                rlt = defaultt;
            }
            return rlt;
        }
    }
}
