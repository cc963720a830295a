// Stand-in for the VerticesEngine game engine: plugins and the sandbox file structures.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Loader;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;

namespace VerticesEngine
{
    public enum ItemDirection { Left, Right, Up, East = Right, West = Left }
}

namespace VerticesEngine.Plugins
{
    public enum vxPluginType { DLC, Mod }

    /// <summary>A content pack of the older plugin form: loaded in one call.</summary>
    public interface vxIPlugin
    {
        string Name { get; }
        string ContentKey { get; }
        vxPluginType PluginType { get; }
        Texture2D MainSpriteSheet { get; }
        void LoadContent();
    }

    /// <summary>The id, name and kind of a plugin, as a level file names what it needs.</summary>
    public class vxPluginMetaInfo
    {
        public string id { get; set; } = "";
        public string name { get; set; } = "";
        public vxPluginType PluginType { get; set; }

        public vxPluginMetaInfo() { }

        public vxPluginMetaInfo(string id, string name, vxPluginType pluginType)
        {
            this.id = id;
            this.name = name;
            PluginType = pluginType;
        }
    }

    /// <summary>The loaded plugins by their content key.</summary>
    public static class vxPluginManager
    {
        public static Dictionary<string, vxIPlugin> DLCPacks { get; } = new Dictionary<string, vxIPlugin>();
        public static Dictionary<string, vxIPlugin> ModPacks { get; } = new Dictionary<string, vxIPlugin>();

        internal static void Add(vxIPlugin plugin)
        {
            (plugin.PluginType == vxPluginType.Mod ? ModPacks : DLCPacks)[plugin.ContentKey] = plugin;
        }

        /// <summary>
        /// Loads the installed mods: each folder under the mods folder with a modconfig.json holds
        /// the mod's assemblies, which load into a context of their own (the game's and the
        /// engine's assemblies are shared); each mod plugin class in them is created, loaded and
        /// its assembly scanned for registrations.
        /// </summary>
        internal static void LoadMods()
        {
            foreach (var folder in Directory.GetDirectories(Utilities.vxIO.PathToMods))
            {
                if (!File.Exists(Path.Combine(folder, vxModConfig.FileName)))
                    continue;
                var context = new AssemblyLoadContext(folder);
                foreach (var file in Directory.GetFiles(folder, "*.dll"))
                {
                    var assembly = context.LoadFromAssemblyPath(file);
                    foreach (var type in assembly.GetTypes())
                    {
                        if (type.IsAbstract || !typeof(vxIPlugin).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                            continue;
                        var plugin = (vxIPlugin)Activator.CreateInstance(type);
                        if (plugin.PluginType != vxPluginType.Mod)
                            continue;
                        plugin.LoadContent();
                        Add(plugin);
                        vxTypeRegistry.Register(assembly, plugin);
                        vxConsole.WriteLine("Mod loaded: " + plugin.Name + " (" + plugin.ContentKey + ") from " + file);
                    }
                }
            }
        }
    }

    /// <summary>A mod's config, the modconfig.json in its folder.</summary>
    public class vxModConfig
    {
        public long ID { get; set; }
        public string Name { get; set; } = "";
        public string Description { get; set; } = "";
        public string Author { get; set; } = "";
        [JsonIgnore]
        public string Path { get; set; } = "";

        public const string FileName = "modconfig.json";

        public static vxModConfig Load(string directory)
        {
            string file = System.IO.Path.Combine(directory, FileName);
            var config = File.Exists(file) ? JsonConvert.DeserializeObject<vxModConfig>(File.ReadAllText(file)) : new vxModConfig { Name = new DirectoryInfo(directory).Name };
            config.Path = directory;
            return config;
        }

        public void Save() => File.WriteAllText(System.IO.Path.Combine(Path, FileName), JsonConvert.SerializeObject(this, Formatting.Indented));
    }
}

namespace VerticesEngine.Serilization
{
    /// <summary>The base of a scene's save data.</summary>
    public class vxSerializableSceneBaseData
    {
        [XmlElement("title")]
        public string LevelTitle = "";
        [XmlElement("description")]
        public string LevelDescription = "";

        public virtual void Clear() { }
    }

    public class vxSerializableScene2DData : vxSerializableSceneBaseData { }

    /// <summary>The saved state of a 2D entity.</summary>
    public class vxSerializableEntityState2D
    {
        [XmlAttribute("id")]
        public string id = "";
        [XmlAttribute("type")]
        public string Type = "";
        public Vector2 Position;
        public float Rotation;
        public ItemDirection ItemDirection = ItemDirection.Right;
        public string UserDefinedData01 = "";
        public string UserDefinedData02 = "";
        public string UserDefinedData03 = "";
        public string UserDefinedData04 = "";
        public string UserDefinedData05 = "";
    }
}

namespace VerticesEngine
{
    public enum vxSandboxFileLoadError { None, FileNotFound, MissingContent }

    /// <summary>How a sandbox file load ended: success, a missing file, or missing plugins.</summary>
    public class vxSandboxFileLoadResult
    {
        public bool IsSuccessful => FileLoadErrorType == vxSandboxFileLoadError.None;
        public vxSandboxFileLoadError FileLoadErrorType { get; }
        public string FilePath { get; } = "";
        public List<Plugins.vxPluginMetaInfo> MissingPlugins { get; } = new List<Plugins.vxPluginMetaInfo>();

        public vxSandboxFileLoadResult() { }

        public vxSandboxFileLoadResult(string filePath)
        {
            FilePath = filePath;
            FileLoadErrorType = vxSandboxFileLoadError.FileNotFound;
        }

        public vxSandboxFileLoadResult(List<Plugins.vxPluginMetaInfo> missingPlugins)
        {
            MissingPlugins.AddRange(missingPlugins);
            FileLoadErrorType = vxSandboxFileLoadError.MissingContent;
        }
    }

    /// <summary>The info.xml of a sandbox file: its version and workshop details.</summary>
    public class vxFileInfo
    {
        public class WorkshopInfo
        {
            public ulong id;
            public string Author;
        }

        public int Version = 1;
        public string GameName = "";
        public string GameVersion = "";
        public DateTime DateCreated = DateTime.Now;
        public WorkshopInfo WorkshopFileInfo = new WorkshopInfo();

        public const string FileName = "info.xml";

        public void Save(string directory)
        {
            var serializer = new XmlSerializer(typeof(vxFileInfo));
            using (var writer = new StreamWriter(System.IO.Path.Combine(directory, FileName)))
                serializer.Serialize(writer, this);
        }

        public static vxFileInfo Load(string directory)
        {
            string file = System.IO.Path.Combine(directory, FileName);
            if (!File.Exists(file))
                return new vxFileInfo();
            var serializer = new XmlSerializer(typeof(vxFileInfo));
            using (var reader = new StreamReader(file))
                return (vxFileInfo)serializer.Deserialize(reader);
        }
    }
}
