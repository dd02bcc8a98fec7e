// Stand-in for the BepInEx mod loader: the plugin attributes, BaseUnityPlugin and its config file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version) => this.GUID = GUID;
        public string GUID { get; }
    }

    public class BepInDependency : Attribute
    {
        public BepInDependency(string DependencyGUID) { }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            string guid = ((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).GUID;
            Config = new ConfigFile(Path.Combine("BepInEx", "config", guid + ".cfg"));
        }

        public ConfigFile Config { get; }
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
            List<string> lines = File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
            int start = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (start < 0)
            {
                lines.Add("[" + section + "]");
                start = lines.Count - 1;
            }
            for (int i = start + 1; i < lines.Count && !lines[i].StartsWith("["); i++)
            {
                string[] pair = lines[i].Split('=');
                if (pair.Length == 2 && pair[0].Trim() == key)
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
