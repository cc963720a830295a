// Stand-in for the VerticesEngine game engine: sprite-sheet animations.
using Microsoft.Xna.Framework;

namespace VerticesEngine.Graphics.Animation
{
    /// <summary>
    /// A strip of frames in a region of the sprite sheet: frameCount frames in rows x columns,
    /// each shown for frameTime seconds, drawn at an offset from the entity.
    /// </summary>
    public class vxAnimationSprite2D
    {
        public Rectangle SpriteSheetRegion { get; }
        public int FrameCount { get; }
        public int Rows { get; }
        public int Columns { get; }
        public Vector2 Offset { get; }
        public float FrameTime { get; }
        public bool IsFlipped { get; }
        public bool IsPlayedOnce { get; }

        public vxAnimationSprite2D(Rectangle spriteSheetRegion, int frameCount, int rows, int columns, Vector2 offset, float frameTime,
            bool isFlipped = false, bool isPlayedOnce = false)
        {
            SpriteSheetRegion = spriteSheetRegion;
            FrameCount = System.Math.Max(1, frameCount);
            Rows = System.Math.Max(1, rows);
            Columns = System.Math.Max(1, columns);
            Offset = offset;
            FrameTime = frameTime;
            IsFlipped = isFlipped;
            IsPlayedOnce = isPlayedOnce;
        }

        public Point FrameSize => new Point(SpriteSheetRegion.Width / Columns, SpriteSheetRegion.Height / Rows);

        /// <summary>The sheet region of a frame.</summary>
        public Rectangle GetFrame(int index)
        {
            index %= FrameCount;
            var size = FrameSize;
            return new Rectangle(SpriteSheetRegion.X + (index % Columns) * size.X, SpriteSheetRegion.Y + (index / Columns) * size.Y, size.X, size.Y);
        }
    }
}
