// Stand-in for the VerticesEngine game engine: the content manager and its placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Newtonsoft.Json;
using VerticesEngine.Graphics;

namespace VerticesEngine.ContentManagement
{
    /// <summary>
    /// Loads a real asset where its file exists (a built .xnb, or a .png, .wav or .ogg beside the
    /// name), else returns a blank placeholder of the type asked for. Placeholders are made in
    /// memory; no art is written.
    /// </summary>
    public class vxContentManager : ContentManager
    {
        public static vxContentManager Instance { get; private set; }
        readonly Dictionary<string, object> placeholders = new Dictionary<string, object>();

        public vxContentManager(IServiceProvider services, string rootDirectory) : base(services, rootDirectory)
        {
            Instance = this;
        }

        static string Normalise(string assetName) => assetName.Replace('\\', '/');

        string FullPath(string assetName, string extension) =>
            Path.Combine(AppContext.BaseDirectory, RootDirectory, Normalise(assetName) + extension);

        public override T Load<T>(string assetName)
        {
            assetName = Normalise(assetName);
            if (File.Exists(FullPath(assetName, ".xnb")))
                return base.Load<T>(assetName);
            string key = typeof(T).Name + ":" + assetName;
            if (placeholders.TryGetValue(key, out var cached))
                return (T)cached;
            object asset = LoadRawOrPlaceholder(typeof(T), assetName);
            placeholders[key] = asset;
            return (T)asset;
        }

        object LoadRawOrPlaceholder(Type type, string assetName)
        {
            var device = vxGraphics.GraphicsDevice;
            if (type == typeof(Texture2D))
            {
                string png = FullPath(assetName, ".png");
                return File.Exists(png) ? Texture2D.FromFile(device, png) : vxInternalAssets.CreatePlaceholderTexture(device);
            }
            if (type == typeof(SoundEffect))
            {
                string wav = FullPath(assetName, ".wav");
                return File.Exists(wav) ? SoundEffect.FromFile(wav) : new SoundEffect(new byte[2205 * 2], 22050, AudioChannels.Mono);
            }
            if (type == typeof(Song))
            {
                string ogg = FullPath(assetName, ".ogg");
                return File.Exists(ogg) ? Song.FromUri(assetName, new Uri(ogg)) : vxInternalAssets.CreateSilentSong();
            }
            if (type == typeof(SpriteFont))
            {
                var match = Regex.Match(assetName, @"(\d+)$");
                return vxInternalAssets.CreateFont(device, match.Success ? int.Parse(match.Value) : 16);
            }
            if (typeof(Effect).IsAssignableFrom(type))
                return vxInternalAssets.CreatePlaceholderEffect(device);
            throw new ContentLoadException("No file and no placeholder for " + type.Name + " '" + assetName + "'");
        }

        /// <summary>Reads the JSON data file at the name (with or without .json) below the content folder.</summary>
        public T LoadJson<T>(string path)
        {
            string file = FullPath(path, path.EndsWith(".json", StringComparison.OrdinalIgnoreCase) ? "" : ".json");
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(file));
        }
    }
}
