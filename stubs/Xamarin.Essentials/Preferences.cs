// Stand-in for Xamarin.Essentials.Preferences: the app's key/value settings, kept in
// <data>/preferences.json with each value's type. As Android's SharedPreferences does, reading a key as
// another type than it was stored with fails (InvalidCastException); a missing key gives the default.
// Setting a null string removes the key, as on the device.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only the default store: Xamarin.Essentials also has float overloads and overloads taking a
    /// sharedName, which this stub does not offer.
    /// </summary>
    public static class Preferences
    {
        private static readonly object Gate = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.json");

        public static bool ContainsKey(string key)
        {
            lock (Gate)
            {
                return Load().ContainsKey(key);
            }
        }

        public static void Remove(string key)
        {
            lock (Gate)
            {
                var all = Load();
                if (all.Remove(key))
                {
                    Save(all);
                }
            }
        }

        public static void Clear()
        {
            lock (Gate)
            {
                Save(new JsonObject());
            }
        }

        public static string Get(string key, string defaultValue) => Read(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);

        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static long Get(string key, long defaultValue) => Read(key, defaultValue);

        public static double Get(string key, double defaultValue) => Read(key, defaultValue);

        public static DateTime Get(string key, DateTime defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value);

        public static void Set(string key, int value) => Write(key, value);

        public static void Set(string key, long value) => Write(key, value);

        public static void Set(string key, double value) => Write(key, value);

        /// <summary>
        /// The value is stored tagged as DateTime, so reading it with Get(key, long) throws here,
        /// whereas Xamarin.Essentials stores it as a long from ToBinary.
        /// </summary>
        public static void Set(string key, DateTime value) => Write(key, value);

        private static T Read<T>(string key, T defaultValue)
        {
            lock (Gate)
            {
                if (!Load().TryGetPropertyValue(key, out var entry) || entry == null)
                {
                    return defaultValue;
                }

                var storedType = (string)entry["type"];
                if (storedType != typeof(T).Name)
                {
                    throw new InvalidCastException($"Preference '{key}' holds a {storedType}, not a {typeof(T).Name}.");
                }

                return entry["value"].Deserialize<T>();
            }
        }

        private static void Write<T>(string key, T value)
        {
            lock (Gate)
            {
                var all = Load();
                if (value == null)
                {
                    all.Remove(key);
                }
                else
                {
                    all[key] = new JsonObject
                    {
                        ["type"] = typeof(T).Name,
                        ["value"] = JsonSerializer.SerializeToNode(value)
                    };
                }

                Save(all);
            }
        }

        private static JsonObject Load()
        {
            var path = FilePath;
            return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
        }

        private static void Save(JsonObject all)
        {
            File.WriteAllText(FilePath, all.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }
    }
}
