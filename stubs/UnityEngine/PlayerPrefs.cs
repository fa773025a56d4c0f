// Stand-in for UnityEngine.PlayerPrefs, written from the game's use: the values live in a JSON file under
// Application.persistentDataPath, read on first use and written on Save().
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        private static Dictionary<string, JValue> _values;
        private static string _loadedFrom;

        private static Dictionary<string, JValue> Values
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, FileName);
                if (_values == null || _loadedFrom != path)
                {
                    _loadedFrom = path;
                    _values = File.Exists(path)
                        ? JsonConvert.DeserializeObject<Dictionary<string, JValue>>(File.ReadAllText(path))
                        : new Dictionary<string, JValue>();
                }
                return _values;
            }
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = new JValue(value);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = new JValue(value);
        }

        public static void SetString(string key, string value)
        {
            Values[key] = new JValue(value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out JValue value) && value.Type == JTokenType.Integer ? value.Value<int>() : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out JValue value) && value.Type == JTokenType.Float ? value.Value<float>() : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out JValue value) && value.Type == JTokenType.String ? value.Value<string>() : defaultValue;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        /// <summary>
        /// Only this writes the file: values set but not saved stay in memory and are lost on
        /// Forget, on a change of Application.persistentDataPath, or when the process ends, whereas
        /// Unity also writes PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), JsonConvert.SerializeObject(Values, Formatting.Indented));
        }

        /// <summary>Drops the values held in memory, so the next use reads the file again.</summary>
        internal static void Forget()
        {
            _values = null;
        }
    }
}
