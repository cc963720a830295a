// Stand-in for the VerticesEngine game engine: layout scaling against the game's ideal screen size.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VerticesEngine.UI
{
    /// <summary>
    /// Sizes are written for the ideal screen size and scaled by the ratio of the real screen to
    /// it.
    /// </summary>
    public static class vxLayout
    {
        public static Point IdealScreenSize { get; set; } = new Point(1280, 720);

        public static Vector2 Scale => new Vector2(vxScreen.Width / (float)IdealScreenSize.X, vxScreen.Height / (float)IdealScreenSize.Y);
        public static float ScaleAvg => (Scale.X + Scale.Y) / 2;

        public static int GetScaledSize(float size) => (int)(size * ScaleAvg);
        public static Vector2 GetScaledSize(Vector2 size) => size * ScaleAvg;
        public static Vector2 GetScaledSize(float x, float y) => new Vector2(x, y) * ScaleAvg;
        public static int GetScaledWidth(float width) => (int)(width * Scale.X);
        public static int GetScaledHeight(float height) => (int)(height * Scale.Y);

        public static Rectangle GetRect(float x, float y, float width, float height) => new Rectangle((int)x, (int)y, (int)width, (int)height);
        public static Rectangle GetRect(Vector2 position, float width, float height) => GetRect(position.X, position.Y, width, height);

        /// <summary>
        /// Sets the back buffer to the ideal size, scaled down to fit the display when it is
        /// larger than the display.
        /// </summary>
        internal static void ApplyIdealSize(GraphicsDeviceManager graphics)
        {
            var display = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode;
            float fit = Math.Min(1f, Math.Min(display.Width * 0.95f / IdealScreenSize.X, display.Height * 0.95f / IdealScreenSize.Y));
            graphics.PreferredBackBufferWidth = (int)(IdealScreenSize.X * fit);
            graphics.PreferredBackBufferHeight = (int)(IdealScreenSize.Y * fit);
            graphics.ApplyChanges();
        }
    }
}
