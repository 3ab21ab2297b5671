/*
 * Maps event ids to chat lines, kept as a JSON dictionary in PlayerChatSetting.json. A message for
 * an event is either picked at random from its list, or read and written at index 0 as an editable
 * line. SetChatContentFrom saves at once, and Save does nothing until Load has run.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Assets.Code.Core;
using Assets.Code.Utils;

namespace Assets.Code.Settings
{
    #region 玩家配置类

    /// <summary>
    /// Entry for one event id; a null ChatList in loaded data is treated by GetChatMessageFor as no
    /// message.
    /// </summary>
    public class PlayerChatConfig
    {
        public List<string> ChatList;
        public string Name;
    }

    #endregion

    #region 聊天设置类

    public class PlayerChatSetting
    {
        private static string SaveFileName = "PlayerChatSetting.json";
        private static PlayerChatSetting _inst = new PlayerChatSetting();

        private bool _isLoaded = false;
        /// <summary>
        /// Replaced wholesale by Load when a save exists, otherwise starts empty.
        /// </summary>
        private Dictionary<string, PlayerChatConfig> _chatDictionary = new Dictionary<string, PlayerChatConfig>();

        public static PlayerChatSetting Instance
        {
            get { return _inst; }
        }

        /// <summary>
        /// 从配置里面获取聊天内容
        /// </summary>
        public string GetChatMessageFor(string eventId, object sender, GlobalEventArgs args)
        {
            PlayerChatConfig config;
            // Returns null for an unknown event or a null list; otherwise one entry picked at
            // random.
            if (!_chatDictionary.TryGetValue(eventId, out config))
            {
                return null;
            }

            if (null == config.ChatList)
            {
                return null;
            }

            int rnd = Utils.Utils.Random.Next(config.ChatList.Count);
            string chatString = config.ChatList[rnd];

            return chatString;
        }

        public string GetChatContentFrom(string eventId)
        {
            PlayerChatConfig config;
            if (!_chatDictionary.TryGetValue(eventId, out config))
            {
                return null;
            }
            // An empty list yields an empty string rather than null, so callers can tell a known
            // but empty event from an unknown one.
            if (config.ChatList.Count == 0)
            {
                return string.Empty;
            }

            return config.ChatList[0];
        }

        public void SetChatContentFrom(string eventId, string content)
        {
            PlayerChatConfig config;
            if (!_chatDictionary.TryGetValue(eventId, out config))
            {
                // A new event gets a one-line list, so the index-0 write below has a slot.
                config = new PlayerChatConfig() { Name = string.Empty, ChatList = new List<string>() { content } };
                _chatDictionary.Add(eventId, config);
            }

            config.ChatList[0] = content;
            Save();
        }

        /// <summary>
        /// 读取玩家配置
        /// </summary>
        public void Load()
        {
            string saveFilePath = GameSettings.ReadFileInPersistentOrDefault(SaveFileName);
            if (saveFilePath != null)
            {
                _chatDictionary = JsonConvert.DeserializeObject<Dictionary<string, PlayerChatConfig>>(saveFilePath);
            }

            // Marked loaded even when no file existed, which enables Save.
            _isLoaded = true;
        }

        /// <summary>
        /// 保存玩家配置
        /// </summary>
        public void Save()
        {
            // Keeps the shared SaveSettings path from writing an empty dictionary over the file
            // before Load has read it.
            if (!_isLoaded)
                return;
            
            string json = JsonConvert.SerializeObject(_chatDictionary);
            GameSettings.WriteFileInPersistent(SaveFileName, json);
        }
    }
    #endregion
}
