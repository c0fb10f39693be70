// Stand-in for the host's plug-in services: the job the host has open, a plug-in's data cache and its UI themes.
using System;
using System.IO;
using System.Text.Json;
using DesignData.SDS2.Database;

namespace DesignData.SDS2.HybridPlugins.Services
{
    public sealed class SDS2InfoService
    {
        /// <summary>The job the host has open.</summary>
        public static Job OpenedJob { get; set; } = new Job();

        public Job OpenJob() => OpenedJob;
    }

    /// <summary>A plug-in's cache: objects kept as JSON files in the host's data folder, one per pair of keys.</summary>
    public sealed class PluginData
    {
        private static string PathOf(string section, string key) => Path.Combine(DataDirectory.Default, "PluginData", section, key + ".json");

        public void Serialize<T>(T data, string section, string key)
        {
            var path = PathOf(section, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(data));
        }

        public T Deserialize<T>(string section, string key) where T : new()
        {
            var path = PathOf(section, key);
            return File.Exists(path) ? JsonSerializer.Deserialize<T>(File.ReadAllText(path)) : new T();
        }
    }
}

namespace SDS2.Plugin.UI.Themes
{
    public enum Themes
    {
        Light,
        Dark
    }

    public static class ThemeSwitcher
    {
        public static Themes Current { get; private set; }

        public static void SwitchTheme(Themes theme) => Current = theme;
    }
}
