// Stand-in for Game Data Editor's runtime: loads the game data (a JSON object of items keyed by id, each naming its schema in "_gdeSchema") from Resources, and serves the items' fields to the generated GDE…Data classes.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
    public interface IGDEData
    {
        string Key { get; }
    }

    public static class GDEDataManager
    {
        public const string SchemaField = "_gdeSchema";
        static Dictionary<string, JsonElement> _items;

        public static bool IsInitialized => _items != null;

        // Loads the text asset `dataFilePath` from Resources. Only plain (not encrypted) data is shipped.
        public static bool Init(string dataFilePath, bool encrypted = false)
        {
            if (encrypted)
            {
                Debug.LogError("GDE: encrypted data is not supported: " + dataFilePath);
                return false;
            }
            var asset = Resources.Load<TextAsset>(dataFilePath);
            if (asset == null)
            {
                Debug.LogError("GDE: data file not found in Resources: " + dataFilePath);
                return false;
            }
            return InitFromText(asset.text);
        }

        // Replaces the loaded data with `dataString`. False (data unchanged) when the text is empty, not JSON,
        // not an object of items, or holds no item.
        public static bool InitFromText(string dataString)
        {
            if (string.IsNullOrWhiteSpace(dataString)) return false;
            var items = new Dictionary<string, JsonElement>();
            try
            {
                using (var doc = JsonDocument.Parse(dataString, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                {
                    if (doc.RootElement.ValueKind != JsonValueKind.Object) return false;
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        if (p.Value.ValueKind == JsonValueKind.Object && p.Value.TryGetProperty(SchemaField, out var s) && s.ValueKind == JsonValueKind.String)
                            items[p.Name] = p.Value.Clone();
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogError("GDE: data is not valid JSON: " + e.Message);
                return false;
            }
            if (items.Count == 0) return false;
            _items = items;
            return true;
        }

        public static bool HasKey(string key) => _items != null && key != null && _items.ContainsKey(key);

        // The item `key` of schema `schema`; an empty item (all fields default) with a warning when it is missing.
        public static GDEItem GetItem(string key, string schema)
        {
            if (_items == null)
            {
                Debug.LogError("GDE: data not initialized, cannot read " + schema + " '" + key + "'");
                return new GDEItem();
            }
            if (!HasKey(key))
            {
                Debug.LogWarning("GDE: no " + schema + " item with key '" + key + "'");
                return new GDEItem();
            }
            var item = _items[key];
            var actual = item.GetProperty(SchemaField).GetString();
            if (actual != schema)
            {
                Debug.LogWarning("GDE: item '" + key + "' is a " + actual + ", not a " + schema);
                return new GDEItem();
            }
            return new GDEItem(item);
        }
    }

    // One item's fields; a field that is missing or of another kind reads as the default.
    public struct GDEItem
    {
        readonly JsonElement _item;
        readonly bool _found;

        public GDEItem(JsonElement item) { _item = item; _found = true; }

        bool Field(string name, JsonValueKind kind, out JsonElement value)
        {
            value = default;
            return _found && _item.TryGetProperty(name, out value) && value.ValueKind == kind;
        }

        public string GetString(string name, string defaultValue = null) => Field(name, JsonValueKind.String, out var v) ? v.GetString() : defaultValue;
        public int GetInt(string name, int defaultValue = 0) => Field(name, JsonValueKind.Number, out var v) ? (v.TryGetInt32(out var i) ? i : (int)v.GetDouble()) : defaultValue;
        public float GetFloat(string name, float defaultValue = 0f) => Field(name, JsonValueKind.Number, out var v) ? (float)v.GetDouble() : defaultValue;
        public bool GetBool(string name, bool defaultValue = false) => _found && _item.TryGetProperty(name, out var v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) ? v.GetBoolean() : defaultValue;
    }
}
