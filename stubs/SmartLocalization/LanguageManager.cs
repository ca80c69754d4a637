/*
 * Stands in for SmartLocalization's LanguageManager: reads the game's plain language file
 * Resources/Localization/<code>.txt (key=value lines) beside the program; English until another
 * language is chosen. A key the file lacks answers null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
    public class LanguageManager
    {
        private static LanguageManager _instance;
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static LanguageManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new LanguageManager();
                    _instance.ChangeLanguage("en");
                }
                return _instance;
            }
        }

        public string LoadedLanguage { get; private set; }

        public void ChangeLanguage(string languageCode)
        {
            var path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", languageCode + ".txt");
            if (!File.Exists(path))
            {
                Debug.LogError("LanguageManager: language not supported: " + languageCode);
                return;
            }
            _texts.Clear();
            foreach (var line in File.ReadAllLines(path))
            {
                var i = line.IndexOf('=');
                // A line with no '=', or with nothing before it, is skipped, and a key that
                // appears twice keeps its last value.
                if (i > 0)
                    _texts[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
            LoadedLanguage = languageCode;
        }

        public string GetTextValue(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : null;
        }
    }
}
