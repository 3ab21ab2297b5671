// Replacement for the SmartLocalization plug-in (SmartLocalization.LanguageManager): loads a
// language's texts from Resources/Localization/<code>.json, a JSON object {"key": "text"}.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager _instance;
        private Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get { return _instance ?? (_instance = new LanguageManager()); }
        }

        /// <summary>Loads the language's texts; an unknown code is logged and the texts stay as they were.</summary>
        public void ChangeLanguage(string languageCode)
        {
            var asset = Resources.Load<TextAsset>("Localization/" + languageCode);
            if (asset == null)
            {
                Debug.LogError("LanguageManager: no language file for " + languageCode);
                return;
            }
            _texts = JsonSerializer.Deserialize<Dictionary<string, string>>(asset.text);
        }

        /// <summary>The text of the key in the loaded language, or null when the key is missing.</summary>
        public string GetTextValue(string key)
        {
            string text;
            return key != null && _texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
