// Stand-in for the BepInEx mod loader.
using System.Reflection;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) => GUID = guid;

        public string GUID;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        public Configuration.ConfigFile Config => new(GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg");
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile(string path)
    {
        /// <summary>
        /// Unlike BepInEx, this stub ignores the section and never saves defaults back to the file.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => new()
        {
            Value = File.Exists(path) && File.ReadLines(path).Select(l => l.Split('=')).FirstOrDefault(p => p[0].Trim() == key) is [_, var value]
                ? (T)Convert.ChangeType(value.Trim(), typeof(T)) : defaultValue
        };
    }

    public class ConfigEntry<T>
    {
        public T Value;
    }
}
