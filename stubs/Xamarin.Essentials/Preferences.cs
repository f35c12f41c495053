// Stand-in for Xamarin.Essentials: Preferences, kept as one JSON file (preferences.json) in the
// app's data folder on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Key/value settings that survive a restart. Every call reads the file again, so separate
    /// processes and a changed data folder are seen at once.
    /// </summary>
    public static class Preferences
    {
        private const string FileName = "preferences.json";
        private static readonly object _lock = new object();

        /// <summary>
        /// Strings that look like dates stay strings.
        /// </summary>
        private static readonly JsonSerializerSettings _readSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

        public static string Get(string key, string defaultValue) => GetValue(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => GetValue(key, defaultValue);

        public static int Get(string key, int defaultValue) => GetValue(key, defaultValue);

        /// <summary>
        /// DateTime is kept as its binary form, so the Kind comes back as it was set.
        /// </summary>
        public static DateTime Get(string key, DateTime defaultValue)
        {
            return DateTime.FromBinary(GetValue(key, defaultValue.ToBinary()));
        }

        public static void Set(string key, string value) => SetValue(key, value == null ? null : new JValue(value));

        public static void Set(string key, bool value) => SetValue(key, new JValue(value));

        public static void Set(string key, int value) => SetValue(key, new JValue(value));

        public static void Set(string key, DateTime value) => SetValue(key, new JValue(value.ToBinary()));

        public static void Remove(string key) => SetValue(key, null);

        /// <summary>
        /// A missing key, or a value stored as another type, gives the default.
        /// </summary>
        private static T GetValue<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                if (!Load().TryGetValue(key, out var token) || token == null || token.Type == JTokenType.Null)
                    return defaultValue;

                try
                {
                    return token.ToObject<T>();
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is ArgumentException || ex is JsonException || ex is OverflowException)
                {
                    return defaultValue;
                }
            }
        }

        /// <summary>
        /// Setting null removes the key, as setting a null string does on a device.
        /// </summary>
        private static void SetValue(string key, JToken value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));

            lock (_lock)
            {
                var values = Load();
                if (value == null)
                {
                    if (!values.Remove(key))
                        return;
                }
                else
                {
                    values[key] = value;
                }

                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        private static Dictionary<string, JToken> Load()
        {
            var path = FilePath;
            if (!File.Exists(path))
                return new Dictionary<string, JToken>();

            var text = File.ReadAllText(path);
            return string.IsNullOrWhiteSpace(text)
                ? new Dictionary<string, JToken>()
                : JsonConvert.DeserializeObject<Dictionary<string, JToken>>(text, _readSettings) ?? new Dictionary<string, JToken>();
        }

        private static string FilePath => Path.Combine(StandInSettings.AppDataDirectory, FileName);
    }
}
