// Stand-in for the VerticesEngine game engine: files under one data root.
using System;
using System.IO;
using System.IO.Compression;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;

namespace VerticesEngine.Utilities
{
    /// <summary>
    /// The game's folders, all below one data root: $VX_DATA_ROOT when set (tests set it to a
    /// temporary folder), else a folder in the user's home named after the game.
    /// </summary>
    public static class vxIO
    {
        public static string PathToRootExternal
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("VX_DATA_ROOT");
                if (string.IsNullOrEmpty(root))
                {
                    string name = vxEngine.Instance?.Game.Name;
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".vxengine",
                        string.IsNullOrEmpty(name) ? "game" : name);
                }
                return EnsureDirExists(root);
            }
        }

        public static string PathToSettings => EnsureDirExists(Path.Combine(PathToRootExternal, "Settings"));
        public static string PathToCacheFolder => EnsureDirExists(Path.Combine(PathToRootExternal, "Cache"));
        public static string PathToTempFolder => EnsureDirExists(Path.Combine(PathToRootExternal, "Temp"));
        public static string PathToSandbox => EnsureDirExists(Path.Combine(PathToRootExternal, "Sandbox"));
        public static string PathToMods => EnsureDirExists(Path.Combine(PathToRootExternal, "Mods"));
        public static string LogDirectory => EnsureDirExists(Path.Combine(PathToRootExternal, "Logs"));

        /// <summary>The folder the game's content is read from.</summary>
        public static string ContentRootPath => Path.Combine(AppContext.BaseDirectory, "Content");

        public static string EnsureDirExists(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Opens a text file, relative paths below the game's folder (where Content/ is).</summary>
        public static StreamReader LoadTextFile(string path) => new StreamReader(Path.IsPathRooted(path) ? path : Path.Combine(AppContext.BaseDirectory, path));

        /// <summary>Loads a PNG from a file path, or a content texture by name.</summary>
        public static Texture2D LoadImage(string path)
        {
            if (File.Exists(path))
                return Texture2D.FromFile(vxGraphics.GraphicsDevice, path);
            return vxEngine.Instance.Game.Content.Load<Texture2D>(path);
        }

        /// <summary>Zips the folder into the file, replacing it.</summary>
        public static void CompressDirectory(string directory, string zipFile)
        {
            if (File.Exists(zipFile))
                File.Delete(zipFile);
            ZipFile.CreateFromDirectory(directory, zipFile);
        }

        public static void DecompressToDirectory(string zipFile, string directory)
        {
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
            ZipFile.ExtractToDirectory(zipFile, directory);
        }
    }
}
