/*
 * Draws a floating score label for a ScoreParticle. Each Draw eases the particle's Position toward
 * a point 150 pixels above its MainPos, then prints its ScoreText at scale 3 with a drop shadow,
 * faded by the particle's Alpha. Initialise only stores the typed particle and does not call the
 * base Initialise.
 */
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Particles;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.Graphics
{
    public class ScoreParticleRenderer : EntitySpriteRenderer
    {
        ScoreParticle PairedEntity;

        protected override void Initialise()
        {
            PairedEntity = (ScoreParticle)base.PairedEntity;

        }

        float textScale = 3;
        public override void Draw(vxCamera camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;

            // Position moves once per drawn frame, so how fast the label rises depends on how
            // often Draw runs.
            PairedEntity.Position = vxMathHelper.Smooth(PairedEntity.Position, PairedEntity.MainPos + Vector2.UnitY * -150, 3);
            DrawString(vxGUITheme.Fonts.Size24, PairedEntity.ScoreText, PairedEntity.Position, PairedEntity.colour * PairedEntity.Alpha);

        }
        public void DrawString(SpriteFont Font, string text, Vector2 pos, Color color)
        {
            // The shadow sits 2 pixels down and right and uses Alpha squared, so it fades faster
            // than the text: at Alpha 0.5 the shadow is at 0.25.
            vxGraphics.SpriteBatch.DrawString(Font, text, Vector2.One * 2 + pos, Color.Black * PairedEntity.Alpha * PairedEntity.Alpha, 0, Vector2.Zero, textScale, SpriteEffects.None, 1);
            vxGraphics.SpriteBatch.DrawString(Font, text, pos, color, 0, Vector2.Zero, textScale, SpriteEffects.None, 1);
        }
    }
}
