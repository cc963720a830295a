/*
 * Level-selection tile for puzzle mode that reads its lock state and score from the static player
 * profile when it is built. Locked tiles ignore selection and draw dimmed under a lock overlay.
 * Unlocked tiles draw the level number with a drop shadow and a bolt icon that shows 0 to 3 stars.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.UI;
using System.Linq;

namespace ChaoticWorkshop.SDK
{
    public class LevelSelectButton : vxButtonImageControl
    {
        public bool Locked = false;
        public int Score = 0;
        public int LevelNumber = 0;

        /// <summary>
        /// The two rectangles pick the normal and hover tiles from the GUI sprite sheet.
        /// </summary>
        public LevelSelectButton(vxEngine Engine, int LevelNumber, Vector2 position, int width, int height) :
            base(Engine, position, new Rectangle(312, 120, 80, 92), new Rectangle(392, 120, 80, 92), true)
        {
            DrawHoverBackground = false;
            Width = width;
            Height = height;

            Alpha = 0;
            // LevelNumber indexes PuzzleLevelStats directly, so the profile must already exist and
            // the number must be below the list's count, which is 100 by default.
            Locked = ChaoticProfile.PlayerProfile.PuzzleLevelStats[LevelNumber].Locked;
            this.LevelNumber = LevelNumber;
            // Scores above 3 show as gold, and scores below 1 show as the empty bolt.
            Score = MathHelper.Clamp(ChaoticProfile.PlayerProfile.PuzzleLevelStats[LevelNumber].LevelScore, 0, 3);
            DoBorder = true;
            BorderSize = vxLayout.GetScaledSize(2);
            Theme.Background = new vxColourTheme(Color.White);
        }

        public override void Select()
        {
            // Locked tiles swallow selection, so the base handler never runs.
            if (Locked) return;
            base.Select();
        }


        public override void Draw()
        {
            // Alpha is halved before any drawing, which dims the shadow, tile and overlay alike.
            if (Locked) Alpha *= 0.5f;

            Theme.SetState(this);
            // Drop shadow: the same tile sprite, shifted by a scaled 6 pixels and drawn in
            // translucent black.
            vxGraphics.SpriteBatch.Draw(
                vxGUITheme.SpriteSheet,
                Bounds.GetOffset(vxLayout.GetScaledSize(6)),
                HasFocus ? HoverSpriteSheetLocation : MainSpriteSheetLocation,
                Color.Black * 0.5f * Alpha);

            base.Draw();
            if (Locked)
            {
                vxGraphics.SpriteBatch.Draw(
                    vxGUITheme.SpriteSheet,
                    Bounds,
                    new Rectangle(472, 120, 80, 92),
                    Theme.Background.Color * Alpha);
            }
            else
            {
                Font = vxGUITheme.Fonts.FontTitle;
                float scale = 1.25f;
                // Half the unscaled measured size is used as origin because SpriteBatch applies
                // the origin before scaling. This centres the number horizontally at one third of
                // the tile height.
                var size = Font.MeasureString(LevelNumber.ToString());
                var position = new Vector2(Bounds.Center.ToVector2().X, Bounds.Y + Bounds.Height / 3);

                // Shadow copy offset by a scaled (4, 4), drawn darker when the tile has focus.
                vxGraphics.SpriteBatch.DrawString(
                                    Font,
                                    LevelNumber.ToString(),
                                    position + vxLayout.GetScaledSize(4, 4),
                                    (HasFocus ? Color.Black * .75f : Color.Black * .6f) * Alpha,
                                    0f,
                                    size / 2,
                                    vxLayout.Scale * scale,
                                    SpriteEffects.None,
                                    1);
                vxGraphics.SpriteBatch.DrawString(
                                    Font,
                                    LevelNumber.ToString(),
                                    position,
                                    (HasFocus ? Color.White : Color.White) * Alpha,
                                    0f,
                                    size / 2,
                                    vxLayout.Scale * scale,
                                    SpriteEffects.None,
                                    1);


                var scoreScale = 0.75f;

                // Bolts sit two thirds of the way down, shifted left by a scaled 5. The bronze and
                // empty bolts get a further (8, 8) offset.
                var scorePosition = new Vector2(Bounds.Center.ToVector2().X - vxLayout.GetScaledWidth(5), Bounds.Y + Bounds.Height * 2 / 3);
                switch (Score)
                {
                    case 1:
                        ChaoticUI.DrawBronzeBolt(scorePosition + new Vector2(8), 0, scoreScale);
                        break;
                    case 2:
                        ChaoticUI.DrawSilverBolt(scorePosition, 0, scoreScale);
                        break;
                    case 3:
                        ChaoticUI.DrawGoldBolt(scorePosition, 0, scoreScale);
                        break;
                    default:
                        ChaoticUI.DrawBolt(scorePosition + new Vector2(8), Color.Black * 0.5f, 0, scoreScale);
                        break;

                }
            }

        }

    }

}
