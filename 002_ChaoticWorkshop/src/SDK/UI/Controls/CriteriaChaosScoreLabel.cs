/*
 * Shows the Chaos-mode score in the bottom-left, sliding on-screen while the simulation runs and
 * below the edge otherwise. The shown number rises toward the criteria's CurrentScore a step per
 * update instead of jumping. When HasNewScore is set, the text briefly stretches.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    /// <summary>
    /// Score shown in the bottom-left while a Chaos level runs; the shown value counts up
    /// toward the real score rather than jumping.
    /// </summary>
    public class CriteriaChaosScoreLabel : vxGUIControlBaseClass
    {
        private ChaoticBaseLevelScene CurrentLevel;
        private float DisplayScore;
        private Vector2 Scale = Vector2.One;
        private Vector2 ReqScale = Vector2.One;
        private Vector2 ReqPosition = Vector2.One;

        public CriteriaChaosScoreLabel(ChaoticBaseLevelScene CurrentLevel) : base(CurrentLevel.Engine)
        {
            this.CurrentLevel = CurrentLevel;
            Font = Fonts.Font;
            ShadowOffset = new Vector2(5);

            // Position starts equal to the target so the label does not first slide in from the
            // origin.
            ReqPosition = new Vector2(vxLayout.Scale.X * 125, Viewport.Height - Font.LineSpacing * Scale.Y + vxLayout.Scale.Y * 25);
            Position = ReqPosition;
        }

        public override void Update()
        {
            base.Update();

            if (CurrentLevel.SimulationStatus == SimulationStatus.Running && CurrentLevel.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
            {

                // Scale only relaxes back toward normal while the simulation runs, so a pulse
                // freezes if the run stops.
                Scale = vxMathHelper.Smooth(Scale, ReqScale, 5);

                if (CurrentLevel.DestructionCriteria.HasNewScore)
                {
                    Scale = new Vector2(1.25f, 2f);
                }

                // Left margin of 192 scaled units, one line plus 25 scaled units above the bottom.
                ReqPosition = new Vector2(vxLayout.Scale.X * 192, Viewport.Height - (Font.LineSpacing * Scale.Y + vxLayout.Scale.Y * 25));

                //Score

                if (DisplayScore < CurrentLevel.DestructionCriteria.CurrentScore)
                {
                    // The step divides by ElapsedTime. If ElapsedTime is 1/60 of a second, each
                    // update adds 0.08335 / 0.01667 ≈ 5.
                    DisplayScore += 0.08335f / vxTime.ElapsedTime;
                }

                // Clamps any overshoot from the last step, and drops the display at once if the
                // real score is lower.
                DisplayScore = MathHelper.Min(DisplayScore, CurrentLevel.DestructionCriteria.CurrentScore);
            }
            else
                ReqPosition = new Vector2(vxLayout.Scale.X * 192, Viewport.Height + (Font.LineSpacing * Scale.Y + vxLayout.Scale.Y * 25));

            Position = vxMathHelper.Smooth(Position, ReqPosition, 5);
        }

        public override void Draw()
        {
            base.Draw();

            if (CurrentLevel.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
            {
                // The cast truncates. With "#,000", 5 shows as "005" and 12345 as "12,345".
                string Text = $"Score: {((int)DisplayScore).ToString("#,000")}";

                SpriteBatch.DrawString(Font, Text, Position + ShadowOffset, Color.Black * 0.75f, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
                SpriteBatch.DrawString(Font, Text, Position, Color.White, 0, Vector2.Zero, Scale, SpriteEffects.None, 0);
            }
        }
    }
}
