/*
 * Draws a countdown timer for Chaos mode that slides up into the bottom-right corner while the
 * simulation runs and slides below the bottom edge otherwise. Update asks the level's destruction
 * criteria to check itself, reads the remaining seconds, and works out the target position, colour
 * and scale. Draw builds the "Time: mm:ss" string from the stored TimeSpan and draws it with a
 * shadow. Update measures the Text that Draw last set, so the two calls depend on each other from
 * frame to frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    /// <summary>
    /// Countdown shown in the bottom-right while a Chaos level runs; otherwise it slides
    /// below the screen edge.
    /// </summary>
    public class CriteriaChaosCountdownLabel : vxGUIControlBaseClass
    {
        /// <summary>
        /// The level whose simulation status, game mode and destruction criteria drive the label.
        /// </summary>
        private ChaoticBaseLevelScene CurrentLevel;
        /// <summary>
        /// Remaining time, set in Update and formatted in Draw.
        /// </summary>
        private TimeSpan timeSpan;
        /// <summary>
        /// Scale and TextColour are the values actually drawn; the Req fields are what they drift
        /// back to after a pulse.
        /// </summary>
        private Vector2 Scale = Vector2.One;
        private Vector2 ReqScale = Vector2.One;
        private Color ReqColour = Color.White;
        private Color TextColour = Color.White;
        private Vector2 ReqPosition = Vector2.One;

        public CriteriaChaosCountdownLabel(ChaoticBaseLevelScene CurrentLevel) : base(CurrentLevel.Engine)
        {
            this.CurrentLevel = CurrentLevel;
            Font = Fonts.Font;
            ShadowOffset = new Vector2(5);
        }

        public override void Update()
        {
            base.Update();

            // A new second makes the text jump to a large red pulse below, and these two calls
            // pull it back toward its normal scale and colour over the next updates.
            Scale = vxMathHelper.Smooth(Scale, ReqScale, 5);
            TextColour = vxMathHelper.Smooth(TextColour, ReqColour, 5);

            // The game mode is stored as a string, so it is compared with the enum's name.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && CurrentLevel.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
            {
                CurrentLevel.DestructionCriteria.CheckCriteria();

                timeSpan = TimeSpan.FromSeconds(CurrentLevel.DestructionCriteria.CurrentTimeCountdown);

                // prevSecond being larger means the seconds field just ticked down. Seconds is
                // only the 0–59 part of the time, so 65 s left (1:05) pulses just as 5 s does.
                if (prevSecond > timeSpan.Seconds && timeSpan.Seconds < 6)
                {
                    TextColour = Color.Red;
                    Scale = new Vector2(1.25f, 1.5f);
                }
                else if (timeSpan.Seconds == 0)
                {
                    TextColour = Color.Red;
                }

                prevSecond = timeSpan.Seconds;

                // The label is right-aligned 128 scaled units from the right edge, with its
                // baseline one line height plus 25 scaled units above the bottom. The else branch
                // uses the same offset with a plus sign, which puts it just below the screen.
                ReqPosition = new Vector2(Viewport.Width - Font.MeasureString(Text).X * Scale.X - vxLayout.Scale.X * 128, Viewport.Height - (Font.LineSpacing * Scale.Y + vxLayout.Scale.Y * 25));
            }
            else
                ReqPosition = new Vector2(Viewport.Width - Font.MeasureString(Text).X * Scale.X - vxLayout.Scale.X * 128, Viewport.Height + (Font.LineSpacing * Scale.Y + vxLayout.Scale.Y * 25));

            Position = vxMathHelper.Smooth(Position, ReqPosition, 5);
        }

        /// <summary>
        /// Seconds field seen on the previous running update, used to detect each tick.
        /// </summary>
        int prevSecond;

        public override void Draw()
        {
            base.Draw();

            if (CurrentLevel.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
            {
                // Text is rebuilt here every draw, and Update measures it for alignment.
                Text = $"Time: {timeSpan.Minutes.ToString("00")}:{timeSpan.Seconds.ToString("00")}";

                SpriteBatch.DrawString(Font, Text, Position + ShadowOffset, Color.Black * 0.75f, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
                SpriteBatch.DrawString(Font, Text, Position, TextColour, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
            }
        }
    }
}
