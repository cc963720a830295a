/*
 * Draws a countdown warning while the local player's ship is below altitude zero, and explodes the
 * ship once the countdown runs out. Draw is both the update and the render step: each call
 * advances a frame counter, moves two red bars, picks target alphas, then eases the drawn alphas
 * toward those targets. The counter, bar rectangles and alphas persist between calls, so the
 * animation depends on Draw running once per frame. Climbing back to zero or above resets the
 * counter and fades everything out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    public class InGameWarningMessage : vxGUIControlBaseClass
    {
        public float Rotation;
        public float Scale;
        public Vector2 Origin;

        string subtext = "Get above Height 0m";

        public new LevelScreenBaseClass Level => (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;

        SpriteFont SubFont;
        Vector2 SubOrigin;
        Rectangle boundsLeft;
        Rectangle boundsRight;
        /// <summary>
        /// Frames spent below zero while the level is active; every stage and the countdown are
        /// derived from it.
        /// </summary>
        int count;

        /// <summary>
        /// gapsize is the half-distance the bars open to; gap is the current half-distance, eased
        /// toward gapsize.
        /// </summary>
        int gapsize;
        int gap;
        /// <summary>
        /// Target alphas for the text and for the bars plus red tint; mAlpha and mbarAlpha ease
        /// toward them on each Draw.
        /// </summary>
        float ReqAlpha;
        float mAlpha = 0;
        float mbarAlpha = 0;
        float ReqBarAlpha;
        int Stage1;
        int Stage2;
        int Stage3;
        Color errorColor = Color.Red;
        /// <summary>
        /// Set once the ship is exploded so Explode is called a single time; nothing in this class
        /// clears it.
        /// </summary>
        bool HasExploded;

        public Entities.ShipBase Ship => Level.LocalPlayerShip;

        public InGameWarningMessage() : base(Vector2.Zero)
        {
            Text = "Pull your ship up! 00 ";

            ShadowOffset = new Vector2(3f) * vxLayout.Scale;

            Font = vxGUITheme.Fonts.Size24;
            SubFont = vxGUITheme.Fonts.Size16;

            Width = (int)Font.MeasureString(Text).X;
            Width =
            (int)Font.MeasureString(Text).X;
            Bounds = new Rectangle((int)(Position.X - Padding.X),
                (int)(Position.Y - Padding.Y / 2),
                Width,
                (int)(Font.MeasureString(Text).Y + Padding.Y / 2));

            Position = new Vector2(Viewport.Width / 2, Viewport.Height / 2);
            Origin = Font.MeasureString(Text) / 2;

            boundsLeft = new Rectangle(0, 0, vxLayout.GetScaledSize(3), 0);
            boundsRight = new Rectangle(0, 0, vxLayout.GetScaledSize(3), 0);
            mAlpha = 0;
            // Replaces the earlier Position: the text sits 10 pixels above the screen centre and
            // is drawn around Origin, so it stays centred.
            Position = new Vector2(Viewport.Width / 2, Viewport.Height / 2 - 10);
            SubOrigin = Font.MeasureString(Text) / 2;

            ShadowTransparency = 0.75f;

            // Half the scaled text width plus 20, so the opened bars land just outside either end
            // of the text.
            gapsize = (int)(vxLayout.ScaleAvg * Font.MeasureString(Text).X / 2 + 20);
            Scale = vxLayout.ScaleAvg;

            // Counted in frames below zero: the bars grow after half a second, open after another,
            // and stay open with the text until the countdown runs out.
            Stage1 = 30;
            Stage2 = Stage1 + 30;
            Stage3 = 400;
        }

        public override void Draw()
        {
            base.Draw();

            if (Level.IsStartBackground == false)
            {
                if (Level.GetAltitude() < 0)
                {
                    // A negative count is raised to zero before counting; while the level is
                    // inactive the count holds its value.
                    if (count < 0) count = 0;
                    if (Level.IsActive) count++;
                }
                else
                {
                    count = 0;
                    ReqAlpha = 0;
                    ReqBarAlpha = 0;
                }

                // Past Stage3 the bars and text keep their last requested alpha.
                if (count > Stage1 && count < Stage2)
                {
                    // Counts 31 to 59: the bars sit 2 px either side of centre and grow toward 64
                    // px tall. Counts of exactly 30 and 60 match neither branch, so nothing moves
                    // on those frames.
                    gap = 2;

                    boundsLeft.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsLeft.Height / 2);
                    boundsLeft.Height = vxMathHelper.Smooth(boundsLeft.Height, 64, 12);

                    boundsRight.Location = new Point(Viewport.Width / 2 + gap, Viewport.Height / 2 - boundsRight.Height / 2);
                    boundsRight.Height = vxMathHelper.Smooth(boundsRight.Height, 64, 12);

                    ReqBarAlpha = 1;
                    ReqAlpha = 0;
                }
                else if (count > Stage2 && count < Stage3)
                {
                    // Count passes Stage2 + 1 = 61 once per descent, so the deploy sound plays
                    // once each time the ship drops below zero.
                    if(count == Stage2 + 1)
                    vxAudioManager.PlaySound(Level.LocalPlayerShip, SoundEffectKey.ShipDeploy);

                    gap = vxMathHelper.Smooth(gap, gapsize, 6);
                    boundsLeft.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsLeft.Height / 2);
                    boundsRight.Location = new Point(Viewport.Width / 2 + gap, Viewport.Height / 2 - boundsLeft.Height / 2);

                    ReqAlpha = 0;
                    // The text fades in only after count 80, once the bars have had 20 frames to
                    // separate.
                    if (count > Stage2 + 20)
                    {
                        ReqAlpha = 1;
                    }
                }

                // Counts down by one every four frames: count 0 shows 100 and count 200 shows 50.
                // Integer division truncates toward zero, so counts 401 to 403 still show 0, and
                // the first negative value, which triggers the explosion, comes at count 404.
                int timer = (400 - count) / 4;
                if (timer < 0 && HasExploded == false)
                {
                    HasExploded = true;
                    Ship.Explode(GetType());
                }
                // Clamped so the displayed number stays at 0 after the explosion.
                timer = Math.Max(timer, 0);

                Text = "Pull your ship up! " + timer;

                mAlpha = vxMathHelper.Smooth(mAlpha, ReqAlpha);
                mbarAlpha = vxMathHelper.Smooth(mbarAlpha, ReqBarAlpha);

                // Full-screen dark red tint that fades with the bars.
                SpriteBatch.Draw(DefaultTexture, Viewport.Bounds, Color.DarkRed * 0.5f * mbarAlpha);
                SpriteBatch.Draw(DefaultTexture, boundsLeft, errorColor * mbarAlpha);
                SpriteBatch.Draw(DefaultTexture, boundsRight, errorColor * mbarAlpha);

                vxGraphics.SpriteBatch.DrawString(Font, Text,
                    Position + ShadowOffset,
                    ShadowColour * ShadowTransparency * mAlpha,
                    Rotation, Origin, Scale, SpriteEffects.None, 0);

                vxGraphics.SpriteBatch.DrawString(Font, Text,
                    Position,
                    errorColor * mAlpha,
                    Rotation, Origin, Scale, SpriteEffects.None, 0);

                // The subtext sits below the main line, offset by twice SubOrigin.Y scaled by the
                // layout.
                vxGraphics.SpriteBatch.DrawString(SubFont, subtext,
                    Position + new Vector2(0, SubOrigin.Y * 2 * vxLayout.ScaleAvg) + ShadowOffset,
                    ShadowColour * ShadowTransparency * mAlpha,
                    Rotation, SubOrigin, Scale, SpriteEffects.None, 0);

                vxGraphics.SpriteBatch.DrawString(SubFont, subtext,
                    Position + new Vector2(0, SubOrigin.Y * 2 * vxLayout.ScaleAvg),
                    errorColor * mAlpha,
                    Rotation, SubOrigin, Scale, SpriteEffects.None, 0);
            }
        }
    }
}
