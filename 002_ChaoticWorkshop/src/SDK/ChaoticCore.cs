/*
 * Shared chapter constants and sprite-sheet animations kept in static fields, so every user reads
 * the same objects.
 */
using Microsoft.Xna.Framework;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.SDK
{
    public static class ChaoticCore
    {
        public const int ChapterUnlockIncrememnt = 12;
        public const int MaxChapterNumber = 4;

        public static class Animations
        {
            /// <summary>
            /// Static initializers run in textual order, so each rectangle is set before the
            /// animation built from it on the next line.
            /// </summary>
            public static Rectangle FireAnimationSprite = new Rectangle(0, 1028, 360, 128);
            public static vxAnimationSprite2D FireAnimation = new vxAnimationSprite2D(FireAnimationSprite, 5, 1, 5, new Vector2(0,-32), .15f, false, false);
            /// <summary>
            /// The three regions are stacked down the sheet: rows 1028 to 1155, 1158 to 1285 and
            /// 1286 to 1413, with no overlap.
            /// </summary>
            public static Rectangle ExplosionAnimationSprite = new Rectangle(0, 1158, 768, 128);
            public static vxAnimationSprite2D ExplosionAnimation = new vxAnimationSprite2D(ExplosionAnimationSprite, 6, 1, 6, new Vector2(0, 0), .025751f, false, true);
            public static Rectangle DestroyAnimationSprite = new Rectangle(0, 1286, 768, 128);
            public static vxAnimationSprite2D DestroyAnimation = new vxAnimationSprite2D(DestroyAnimationSprite, 6, 1, 6, Vector2.Zero, .05f, false, true);
        }
    }
}
