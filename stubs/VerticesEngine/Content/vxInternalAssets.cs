// Stand-in for the VerticesEngine game engine: built-in assets and the in-memory placeholders.
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace VerticesEngine
{
    /// <summary>
    /// The engine's own textures, fonts and shaders, and the placeholders the content manager
    /// hands out for missing files: a blank texture, a font of plain 5x7 glyphs, a silent song
    /// and an effect that draws like a sprite effect.
    /// </summary>
    public static class vxInternalAssets
    {
        public static class Textures
        {
            public static Texture2D Blank { get; internal set; }
            public static Texture2D Gradient { get; internal set; }
            public static Texture2D DefaultDiffuse => Blank;
        }

        public static class Fonts
        {
            public static SpriteFont ViewerFont { get; set; }
            public static SpriteFont MenuFont { get; set; }
            public static SpriteFont DebugFont { get; set; }
        }

        public static class Shaders
        {
            public static Effect MainShader { get; internal set; }
        }

        internal static void Load(GraphicsDevice device)
        {
            Textures.Blank = CreateWhiteTexture(device, 1, 1);
            var gradient = new Texture2D(device, 1, 256);
            var pixels = new Color[256];
            for (int i = 0; i < 256; i++)
                pixels[i] = Color.White * (i / 255f);
            gradient.SetData(pixels);
            Textures.Gradient = gradient;
            Fonts.ViewerFont = Fonts.MenuFont = Fonts.DebugFont = CreateFont(device, 12);
            Shaders.MainShader = CreatePlaceholderEffect(device);
        }

        const string PlaceholderTag = "placeholder";

        /// <summary>Whether the texture stands for art that is missing.</summary>
        internal static bool IsPlaceholder(Texture2D texture) => texture.Tag as string == PlaceholderTag;

        static Texture2D CreateWhiteTexture(GraphicsDevice device, int width, int height)
        {
            var texture = new Texture2D(device, width, height);
            texture.SetData(Enumerable.Repeat(Color.White, width * height).ToArray());
            return texture;
        }

        /// <summary>Blank art, in the games' 16:9 preview shape, so what is drawn at its own size stays visible and clickable.</summary>
        internal static Texture2D CreatePlaceholderTexture(GraphicsDevice device)
        {
            var texture = CreateWhiteTexture(device, 128, 72);
            texture.Tag = PlaceholderTag;
            return texture;
        }

        /// <summary>A song that plays nothing (no file behind it).</summary>
        internal static Song CreateSilentSong() => (Song)RuntimeHelpers.GetUninitializedObject(typeof(Song));

        /// <summary>A sprite effect: it draws sprites as the sprite batch does; its own parameters are kept by the render passes.</summary>
        internal static Effect CreatePlaceholderEffect(GraphicsDevice device) => new SpriteEffect(device);

        // Rows of the glyphs for ' ' to '~', top to bottom, 5 bits each (leftmost pixel is the high bit).
        const string GlyphRows = "0000000 4444404 AA00000 AAVAVAA 4FKE5U4 OP248J3 CIK8LID 4400000 2488842 8422248 04LEL40 044V440 0000C48 000V000 00000CC 01248G0 EHJLPHE 4C4444E EH1248V V2421HE 26AIV22 VGU11HE 68GUHHE V124888 EHHEHHE EHHF12C 0CC0CC0 0CC0C48 248G842 00V0V00 8421248 EH12404 EH1DLLE EHHVHHH UHHUHHU EHGGGHE SIHHHIS VGGUGGV VGGUGGG EHGNHHF HHHVHHH E44444E 72222IC HIKOKIH GGGGGGV HRLLHHH HHPLJHH EHHHHHE UHHUGGG EHHHLID UHHUKIH FGGE11U V444444 HHHHHHE HHHHHA4 HHHLLLA HHA4AHH HHHA444 V1248GV E88888E 0G84210 E22222E 4AH0000 000000V 8400000 00E1FHF GGMPHHU 00EGGHE 11DJHHF 00EHVGE 698S888 0FHHF1E GGMPHHH 40C444E 20622IC GGIKOKI C44444E 00QLLHH 00MPHHH 00EHHHE 00UHUGG 00DJF11 00MPGGG 00EGE1U 88S8896 00HHHJD 00HHHA4 00HHLLA 00HA4AH 00HHF1E 00V248V 2448442 4444444 8442448 008L200";
        const string Digits = "0123456789ABCDEFGHIJKLMNOPQRSTUV";
        static readonly Dictionary<int, SpriteFont> fonts = new Dictionary<int, SpriteFont>();

        /// <summary>A font of plain 5x7 glyphs scaled to about the size asked for.</summary>
        internal static SpriteFont CreateFont(GraphicsDevice device, int size)
        {
            int s = Math.Max(1, (int)Math.Round(size / 8f));
            if (fonts.TryGetValue(s, out var cached))
                return cached;
            var rows = GlyphRows.Split(' ');
            int cellW = 6 * s, cellH = 9 * s, columns = 16;
            int lines = (rows.Length + columns - 1) / columns;
            var pixels = new Color[columns * cellW * lines * cellH];
            var bounds = new List<Rectangle>();
            var cropping = new List<Rectangle>();
            var chars = new List<char>();
            var kerning = new List<Vector3>();
            for (int g = 0; g < rows.Length; g++)
            {
                int ox = (g % columns) * cellW, oy = (g / columns) * cellH;
                for (int row = 0; row < 7; row++)
                {
                    int bits = Digits.IndexOf(rows[g][row]);
                    for (int col = 0; col < 5; col++)
                    {
                        if ((bits & (16 >> col)) == 0)
                            continue;
                        for (int dy = 0; dy < s; dy++)
                            for (int dx = 0; dx < s; dx++)
                                pixels[(oy + row * s + dy) * columns * cellW + ox + col * s + dx] = Color.White;
                    }
                }
                bounds.Add(new Rectangle(ox, oy, 5 * s, 7 * s));
                cropping.Add(new Rectangle(0, s, 5 * s, 7 * s));
                chars.Add((char)(32 + g));
                kerning.Add(new Vector3(0, 5 * s, s));
            }
            var texture = new Texture2D(device, columns * cellW, lines * cellH);
            texture.SetData(pixels);
            var font = new SpriteFont(texture, bounds, cropping, chars, cellH, 0, kerning, '?');
            fonts[s] = font;
            return font;
        }
    }
}
