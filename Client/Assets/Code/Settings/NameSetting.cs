/*
 * Holds three word lists loaded from JSON (adjectives, first names and Chinese nicknames) behind a
 * lazily created singleton, and hands out random nicknames from the Chinese list.
 */
using System.Collections.Generic;
using Assets.Code.Utils;
using Newtonsoft.Json;

namespace Assets.Code.Settings
{
    public class NameSetting
    {
        private static NameSetting _inst = null; 

        private static string AdjectiveFileName = "adjectives.json";
        private static string FirstFileName = "names.json";
        private static string ChineseNickName = "chinesenickname.json";

        public List<string> AdjectiveNameList = new List<string>();
        public List<string> FirstNameList = new List<string>();
        public List<string> ChineseNameList = new List<string>();

        private NameSetting()
        {

        }

        public static NameSetting Instance
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new NameSetting();
                }
                return _inst; 
            }
        }

        /// <summary>
        /// Must run before GetRandomName; each list is replaced by whatever its file deserializes
        /// to.
        /// </summary>
        public void Init()
        {
            string jsonStr;
            jsonStr = GameSettings.ReadFileInPersistentOrDefault(AdjectiveFileName);
            AdjectiveNameList = JsonConvert.DeserializeObject<List<string>>(jsonStr);

            jsonStr = GameSettings.ReadFileInPersistentOrDefault(FirstFileName);
            FirstNameList = JsonConvert.DeserializeObject<List<string>>(jsonStr);

            jsonStr = GameSettings.ReadFileInPersistentOrDefault(ChineseNickName);
            ChineseNameList = JsonConvert.DeserializeObject<List<string>>(jsonStr);
        }

        public string GetRandomName()
        {
            // Only ChineseNameList is drawn from. The index comes from the shared Utils random
            // source over the list's count, so an empty list has no entry to return.
            string name = ChineseNameList[Utils.Utils.Random.Next(ChineseNameList.Count)];
            return name;
        }

    }
}
