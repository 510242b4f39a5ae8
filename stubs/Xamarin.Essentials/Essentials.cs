// Stand-in for Xamarin.Essentials (its netstandard build throws off a device): version, preferences and clipboard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// CurrentVersion here is the entry assembly's version, or null when that is not available.
    /// Xamarin.Essentials instead reports the installed app's version from the platform.
    /// </summary>
    public static class VersionTracking
    {
        /// <summary>
        /// The version of the running program.
        /// </summary>
        public static string CurrentVersion => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();
    }

    /// <summary>
    /// Values kept as JSON in the user's local application data folder, so they survive a restart.
    /// </summary>
    public static class Preferences
    {
        static readonly object gate = new object();
        static readonly DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Dictionary<string, string>), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });

        /// <summary>
        /// Every program that uses this stub shares this one file. Xamarin.Essentials keeps
        /// preferences per app in platform storage.
        /// </summary>
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Xamarin.Essentials", "preferences.json");

        public static bool Get(string key, bool defaultValue) => Get<bool>(key, defaultValue);
        public static int Get(string key, int defaultValue) => Get<int>(key, defaultValue);
        public static string Get(string key, string defaultValue) => Get<string>(key, defaultValue);
        public static void Set(string key, bool value) => Set<bool>(key, value);
        public static void Set(string key, int value) => Set<int>(key, value);
        public static void Set(string key, string value) => Set<string>(key, value);

        static Dictionary<string, string> Load(string path)
        {
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            using FileStream stream = File.OpenRead(path);
            return (Dictionary<string, string>)serializer.ReadObject(stream);
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (gate)
                return Load(FilePath).TryGetValue(key, out string text) ? (T)Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        }

        static void Set<T>(string key, T value)
        {
            lock (gate)
            {
                string path = FilePath;
                Dictionary<string, string> values = Load(path);
                // A null value removes the key.
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using FileStream stream = File.Create(path);
                serializer.WriteObject(stream, values);
            }
        }
    }

    /// <summary>
    /// The clipboard's text, held in memory.
    /// </summary>
    public static class Clipboard
    {
        static string text;

        public static bool HasText => !string.IsNullOrEmpty(text);

        public static Task<string> GetTextAsync() => Task.FromResult(text);

        public static Task SetTextAsync(string value)
        {
            text = value;
            return Task.CompletedTask;
        }
    }
}
