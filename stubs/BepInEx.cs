// Stand-in for the BepInEx mod loader: the plugin attributes, BaseUnityPlugin and its config file.
using System;
using System.Collections.Generic;
using System.IO;
using BepInEx.Configuration;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public readonly string GUID;

        /// <summary>
        /// Name and Version are dropped in this stub, unlike BepInEx, whose attribute keeps all
        /// three values.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
    }

    public class BepInDependency : Attribute
    {
        public BepInDependency(string DependencyGUID) { }
    }

    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public readonly ConfigFile Config;

        protected BaseUnityPlugin()
        {
            string guid = ((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).GUID;
            // Here the path is relative to the working directory, whereas BepInEx puts it under
            // its own config folder in the game directory.
            Config = new ConfigFile(Path.Combine("BepInEx", "config", guid + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string path;

        public ConfigFile(string path) => this.path = path;

        // The value of "key = value" under [section]; where there is none, the default, written there with its description.
        public ConfigWrapper<T> Wrap<T>(string section, string key, string description, T defaultValue)
        {
            var lines = new List<string>(File.Exists(path) ? File.ReadAllLines(path) : new string[0]);
            int start = lines.IndexOf("[" + section + "]");
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            for (int i = start + 1; i < lines.Count && !lines[i].StartsWith("["); i++)
            {
                string[] pair = lines[i].Split('=');
                if (pair[0].Trim() == key)
                    return new ConfigWrapper<T> { Value = (T)Convert.ChangeType(pair[1].Trim(), typeof(T)) };
            }
            lines.InsertRange(start + 1, new[] { "# " + description, key + " = " + defaultValue });
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
            return new ConfigWrapper<T> { Value = defaultValue };
        }
    }

    public class ConfigWrapper<T>
    {
        public T Value { get; set; }
    }
}
