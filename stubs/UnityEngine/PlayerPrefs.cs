// Stand-in for Unity's UnityEngine.PlayerPrefs: keys and values kept in a JSON file below the
// persistentDataPath, written on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath => Path.Combine(Engine.PersistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key) => Values.TryGetValue(key, out string v) ? v : null;

        public static void SetInt(string key, int value) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", System.Globalization.CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => int.TryParse(Get(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => float.TryParse(Get(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Get(key) ?? defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Engine.PersistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        internal static void Forget() { values = null; }
    }
}
