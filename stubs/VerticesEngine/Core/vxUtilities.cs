// Stand-in for the VerticesEngine game engine: time, random numbers, maths, console, settings and text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
using VerticesEngine.Utilities;

namespace VerticesEngine
{
    /// <summary>Frame time.</summary>
    public static class vxTime
    {
        public static float DeltaTime { get; private set; } = 1f / 60;
        /// <summary>Seconds since the last frame.</summary>
        public static float ElapsedTime => DeltaTime;
        public static float TotalGameTime { get; private set; }
        /// <summary>Seconds since the start.</summary>
        public static float TotalElapsedTime => TotalGameTime;
        public static long FrameCount { get; private set; }

        internal static void Update(GameTime gameTime)
        {
            DeltaTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            TotalGameTime = (float)gameTime.TotalGameTime.TotalSeconds;
            FrameCount++;
        }
    }

    public static class vxRandom
    {
        static readonly Random random = new Random();

        /// <summary>A random value from min (inclusive) to max (exclusive).</summary>
        public static float GetRandomValue(float min, float max) => min + (float)random.NextDouble() * (max - min);

        /// <summary>A random value from 0 (inclusive) to 1 (exclusive).</summary>
        public static float GetRandomValue() => (float)random.NextDouble();

        public static Color GetRandomColour() => new Color(random.Next(256), random.Next(256), random.Next(256));
    }

    public static class vxMathHelper
    {
        /// <summary>Moves a value a 1/steps share of the way toward the target.</summary>
        public static float Smooth(float current, float target, float steps = 8) => steps <= 1 ? target : current + (target - current) / steps;
        public static int Smooth(int current, int target, float steps) => (int)Math.Round(Smooth((float)current, target, steps));
        public static Vector2 Smooth(Vector2 current, Vector2 target, float steps) => steps <= 1 ? target : current + (target - current) / steps;
        public static Color Smooth(Color current, Color target, float steps) => steps <= 1 ? target : Color.Lerp(current, target, 1 / steps);

        /// <summary>The unit vector at the angle (radians, 0 along +X).</summary>
        public static Vector2 GetRotatedVector(float angle) => new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));

        /// <summary>The angle of the direction measured so that (0,-1) is 0 and (1,0) is -PI/2.</summary>
        public static float GetRotationFromDirection(Vector2 direction) => (float)Math.Atan2(-direction.X, -direction.Y);

        /// <summary>Sine of an angle given in degrees.</summary>
        public static float Sin(float degrees) => (float)Math.Sin(MathHelper.ToRadians(degrees));
        public static float RadToDeg(float radians) => MathHelper.ToDegrees(radians);
        public static Vector2 RoundVector2(Vector2 v, float step) => new Vector2((float)Math.Round(v.X / step) * step, (float)Math.Round(v.Y / step) * step);
    }

    /// <summary>The engine's console: lines are kept and written to standard output.</summary>
    public static class vxConsole
    {
        public static List<string> Lines { get; } = new List<string>();
        public static bool DumpLogsOnClose = true;

        public static void WriteLine(object line)
        {
            string text = line?.ToString() ?? "null";
            lock (Lines) Lines.Add(text);
            Console.WriteLine(text);
        }

        public static void Echo(object line) => WriteLine(line);
        /// <summary>The per-frame lines of the on-screen debug overlay, which the stand-in keeps out of the log.</summary>
        public static void WriteToScreen(object line) { }
        public static void WriteToScreen(object sender, object line) { }
        public static void WriteIODebug(object line) => WriteLine(line);
        public static void WriteNetworkLine(object line) => WriteLine(line);
        public static void WriteError(object line) => WriteLine("ERROR: " + line);
        public static void WriteWarning(string sender, object line) => WriteLine("WARNING: " + sender + ": " + line);
        public static void WriteException(object sender, Exception ex) => WriteException(ex);
        public static void WriteException(Exception ex) => WriteLine("EXCEPTION: " + ex);

        public static void DumpLog()
        {
            try
            {
                Directory.CreateDirectory(vxIO.LogDirectory);
                lock (Lines) File.WriteAllLines(Path.Combine(vxIO.LogDirectory, "log.txt"), Lines);
            }
            catch (IOException) { }
        }
    }

    /// <summary>Text for localisation keys, from loaded language data; the key itself when there is no entry.</summary>
    public static class vxLocalizer
    {
        /// <summary>The loaded language.</summary>
        public static Localization.vxLanguagePack Language { get; private set; } = new Localization.vxLanguagePack("English", "en");

        public static void Load(Localization.vxLanguagePack languagePack) => Language = languagePack;

        public static string GetText(string key) => key == null ? "" : Language[key];
    }

    /// <summary>Engine settings, saved as JSON under the settings folder.</summary>
    public static class vxSettings
    {
        public static int ReviewCounter { get; set; }
        public static string Language { get; set; } = "en";
        public static float MusicVolume { get; set; } = 1;
        public static float SoundEffectVolume { get; set; } = 1;
        public static bool IsFullScreen { get; set; }
        public static string LastVersion { get; set; } = "";

        class Data
        {
            public int ReviewCounter;
            public string Language = "en";
            public float MusicVolume = 1, SoundEffectVolume = 1;
            public bool IsFullScreen;
            public string LastVersion = "";
        }

        static string FilePath => Path.Combine(vxIO.PathToSettings, "settings.json");

        public static void Save()
        {
            Directory.CreateDirectory(vxIO.PathToSettings);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(new Data
            {
                ReviewCounter = ReviewCounter, Language = Language, MusicVolume = MusicVolume,
                SoundEffectVolume = SoundEffectVolume, IsFullScreen = IsFullScreen, LastVersion = LastVersion
            }, Formatting.Indented));
        }

        public static void Load()
        {
            if (!File.Exists(FilePath))
                return;
            var data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(FilePath));
            ReviewCounter = data.ReviewCounter;
            Language = data.Language ?? "en";
            MusicVolume = data.MusicVolume;
            SoundEffectVolume = data.SoundEffectVolume;
            IsFullScreen = data.IsFullScreen;
            LastVersion = data.LastVersion ?? "";
        }
    }

}

namespace Microsoft.Xna.Framework
{
    using System.IO;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>The engine's extensions of MonoGame's rectangles, time spans and textures (in MonoGame's namespace, so every file sees them).</summary>
    public static class vxXnaExtensions
    {
        /// <summary>The rectangle grown by the border on every side (a negative border shrinks it).</summary>
        public static Rectangle GetBorder(this Rectangle rect, int border) => GetBorder(rect, border, border);
        public static Rectangle GetBorder(this Rectangle rect, Point border) => GetBorder(rect, border.X, border.Y);
        public static Rectangle GetBorder(this Rectangle rect, Vector2 border) => GetBorder(rect, (int)border.X, (int)border.Y);
        public static Rectangle GetBorder(this Rectangle rect, int x, int y) => new Rectangle(rect.X - x, rect.Y - y, rect.Width + 2 * x, rect.Height + 2 * y);

        /// <summary>The rectangle moved by the offset.</summary>
        public static Rectangle GetOffset(this Rectangle rect, int offset) => GetOffset(rect, offset, offset);
        public static Rectangle GetOffset(this Rectangle rect, Point offset) => GetOffset(rect, offset.X, offset.Y);
        public static Rectangle GetOffset(this Rectangle rect, Vector2 offset) => GetOffset(rect, (int)offset.X, (int)offset.Y);
        public static Rectangle GetOffset(this Rectangle rect, int x, int y) => new Rectangle(rect.X + x, rect.Y + y, rect.Width, rect.Height);

        /// <summary>"m:ss" for the time span.</summary>
        public static string GetMinuteTimespanString(this TimeSpan time) => $"{(int)time.TotalMinutes}:{time.Seconds:00}";

        /// <summary>"m:ss.f" for the time span.</summary>
        public static string GetShortenedTimespanString(this TimeSpan time) => $"{(int)time.TotalMinutes}:{time.Seconds:00}.{time.Milliseconds / 100}";

        /// <summary>Writes the texture as a PNG file.</summary>
        public static void SaveToDisk(this Texture2D texture, string path) => VerticesEngine.vxExtensions.SaveToDisk(texture, path, VerticesEngine.vxExtensions.ImageType.PNG);
    }
}

namespace VerticesEngine
{
    using System.IO;
    using System.Globalization;
    using Microsoft.Xna.Framework.Graphics;

    /// <summary>The engine's helpers on text, fonts, vectors and textures.</summary>
    public static class vxExtensions
    {
        public enum ImageType { PNG, JPG }

        public static bool IsEven(int value) => value % 2 == 0;

        public static T CastAs<T>(this object value) where T : class => (T)value;

        /// <summary>The vector with its parts cut to whole numbers.</summary>
        public static Vector2 ToIntValue(this Vector2 value) => new Vector2((int)value.X, (int)value.Y);

        /// <summary>The vector scaled by the layout's average scale.</summary>
        public static Vector2 ToLayoutScale(this Vector2 value) => value * UI.vxLayout.ScaleAvg;

        /// <summary>The text with a capital first letter and the rest lower case.</summary>
        public static string ToSentanceCase(this string text) =>
            string.IsNullOrEmpty(text) ? text ?? "" : char.ToUpper(text[0], CultureInfo.InvariantCulture) + text.Substring(1).ToLowerInvariant();

        /// <summary>Breaks the text into lines no wider than the width at the scale.</summary>
        public static string WrapString(this SpriteFont font, string text, int width, float scale = 1)
        {
            if (string.IsNullOrEmpty(text) || width <= 0)
                return text ?? "";
            var result = new StringBuilder();
            foreach (var paragraph in text.Split('\n'))
            {
                var line = new StringBuilder();
                foreach (var word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (line.Length > 0 && font.MeasureString(candidate).X * scale > width)
                    {
                        result.Append(line).Append('\n');
                        line.Clear().Append(word);
                    }
                    else
                    {
                        line.Clear().Append(candidate);
                    }
                }
                result.Append(line).Append('\n');
            }
            return result.ToString().TrimEnd('\n');
        }

        /// <summary>Writes the texture as an image file.</summary>
        public static void SaveToDisk(this Texture2D texture, string path, ImageType imageType)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var stream = File.Create(path))
            {
                if (imageType == ImageType.JPG)
                    texture.SaveAsJpeg(stream, texture.Width, texture.Height);
                else
                    texture.SaveAsPng(stream, texture.Width, texture.Height);
            }
        }

        /// <summary>A copy of the texture scaled to the size.</summary>
        public static Texture2D Resize(this Texture2D texture, vxEngine engine, int width, int height)
        {
            var device = texture.GraphicsDevice;
            var target = new RenderTarget2D(device, width, height);
            var previous = device.GetRenderTargets();
            device.SetRenderTarget(target);
            device.Clear(Color.Transparent);
            using (var batch = new SpriteBatch(device))
            {
                batch.Begin();
                batch.Draw(texture, new Rectangle(0, 0, width, height), Color.White);
                batch.End();
            }
            device.SetRenderTargets(previous);
            return target;
        }
    }
}
