/*
 * Draws a star-total badge in the bottom-right corner. The constructor sums the player's clamped
 * level scores once and works out the layout. Draw recomputes the layout from the current
 * viewport, then draws the bolts, a blank button and the centered count. Draw makes sprite batch
 * calls without Begin or End, so the caller must already have a batch open.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    public class ScoreUIButton
    {
        vxEngine Engine;
        Vector2 Position;
        int Size = 72;
        Point Padding = new Point(5, 5);

        public CartoonSandboxGame CrtnGame
        {
            get { return (CartoonSandboxGame)Engine.Game; }
        }

        Rectangle StarBounds = new Rectangle(0, 0, 96, 96);
        Rectangle ButtonBounds = new Rectangle(0, 0, 72, 72);

        ChaoticBaseLevelScene level
        {
            get { return (ChaoticBaseLevelScene)Engine.CurrentScene; }
        }

        /// <summary>
        /// Each puzzle and chaotic level adds 0 to 3 stars; with no profile the total stays 0, and
        /// it is computed only in the constructor.
        /// </summary>
        public int Count = 0;

        public ScoreUIButton(vxEngine Engine)
        {
            this.Engine = Engine;

            if (ChaoticProfile.PlayerProfile != null)
            {
                foreach (var item in ChaoticProfile.PlayerProfile.PuzzleLevelStats)
                {
                    Count += MathHelper.Clamp(item.LevelScore, 0, 3);
                }
                foreach (var item in ChaoticProfile.PlayerProfile.ChaoticStats)
                {
                    Count += MathHelper.Clamp(item.LevelScore, 0, 3);
                }
            }

            // At scale 1 the star area is 108 px, 5 px from the bottom-right corner, and the
            // button is 72 px, shifted left by a third of its own size and down by a third of the
            // star area; e.g. a 1280 by 720 viewport puts the star at (1167, 607) and the button
            // at (1143, 643).
            int size = (int)(72 * vxLayout.ScaleAvg * 1.5f);
            StarBounds = new Rectangle(vxGraphics.GraphicsDevice.Viewport.Width - size - Padding.X, vxGraphics.GraphicsDevice.Viewport.Height - size - Padding.Y, size, size);
            size = (int)(48 * vxLayout.ScaleAvg * 1.5f);
            ButtonBounds = new Rectangle(StarBounds.X - size / 3, StarBounds.Y + StarBounds.Height / 3, size, size);
        }

        public void Draw()
        {
            // Recomputed on every draw so the badge follows changes to the viewport and the layout
            // scale.
            int size = (int)(72 * vxLayout.ScaleAvg * 1.5f);
            StarBounds = new Rectangle(vxGraphics.GraphicsDevice.Viewport.Width - size - Padding.X, vxGraphics.GraphicsDevice.Viewport.Height - size - Padding.Y, size, size);
            size = (int)(48 * vxLayout.ScaleAvg * 1.5f);
            ButtonBounds = new Rectangle(StarBounds.X - size / 3, StarBounds.Y + StarBounds.Height / 3, size, size);

            Position = new Vector2(Padding.X, vxGraphics.GraphicsDevice.Viewport.Height - Size - Padding.Y);

            ChaoticUI.DrawThreeBolts(ButtonBounds.Location.ToVector2(), 0, 1, SpriteEffects.None);

            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, ButtonBounds, ChaoticUI.UITextureLocs.ButtonBlank, Color.White);

            string text = Count.ToString();

            Vector2 strSize = vxGUITheme.Fonts.Font.MeasureString(text);

            // The text is scaled to half the button width, capped at 1.5; e.g. a 72 px button and
            // a 20 px string give 1.8, which is capped to 1.5.
            float strScale = Math.Min(1.5f, ((ButtonBounds.Width) / strSize.X) / 2);
            // Centered in the button and nudged down by 4 times the text scale.
            vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Font, text, ButtonBounds.Location.ToVector2() + new Vector2(ButtonBounds.Width / 2, ButtonBounds.Height / 2 + (4* strScale)) - (strSize / 2 * strScale), Color.Black, 0, Vector2.Zero, strScale, SpriteEffects.None, 1.0f);
        }
    }
}
