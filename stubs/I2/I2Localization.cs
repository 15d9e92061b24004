// Stand-in for I2 Localization: terms are looked up in Resources "I2Languages" (a JSON object: term -> { language code -> text }) for LocalizationManager.CurrentLanguageCode.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public const string LanguagesResource = "I2Languages";
        static Dictionary<string, Dictionary<string, string>> _terms;

        // Italian unless the game sets another language (SettingsPersistentData starts with "it").
        public static string CurrentLanguageCode { get; set; } = "it-IT";

        // The text of `term` in the current language: the exact code first, then another code of the same
        // language ("en-US" for "en-EN"); null when the term or that language is missing.
        public static string GetTranslation(string term)
        {
            if (term == null || !Terms.TryGetValue(term, out var texts)) return null;
            var code = CurrentLanguageCode ?? string.Empty;
            if (texts.TryGetValue(code, out var text)) return text;
            var lang = code.Split('-')[0];
            foreach (var kv in texts)
                if (kv.Key.Split('-')[0] == lang) return kv.Value;
            return null;
        }

        static Dictionary<string, Dictionary<string, string>> Terms
        {
            get
            {
                if (_terms != null) return _terms;
                _terms = new Dictionary<string, Dictionary<string, string>>();
                var asset = Resources.Load<TextAsset>(LanguagesResource);
                if (asset == null)
                {
                    Debug.LogWarning("I2: localization file not found in Resources: " + LanguagesResource);
                    return _terms;
                }
                var parsed = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(asset.text,
                    new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
                if (parsed != null) _terms = parsed;
                return _terms;
            }
        }
    }

    // A term that turns into its text in the current language when read as a string (the term itself when untranslated).
    public struct LocalizedString
    {
        public string mTerm;

        public LocalizedString(string term) { mTerm = term; }

        public static implicit operator LocalizedString(string term) => new LocalizedString(term);
        public static implicit operator string(LocalizedString s) => s.ToString();

        public override string ToString() => LocalizationManager.GetTranslation(mTerm) ?? mTerm;
    }
}
