/*
 * Draws an ion cannon beam particle as a flare sprite stretched over its beamBounds, shrinking
 * that rectangle by the particle's Alpha just before each draw.
 */
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceEscape.Graphics
{
    public class IonCannonParticleSpriteRenderer : vxSpriteRenderer
    {
        SpaceEscape.Particles.IonCannonBeamParticle PairedEntity;

        protected override void Initialise()
        {
            base.Initialise();

            PairedEntity = (Particles.IonCannonBeamParticle)base.PairedEntity;

        }
        
        public override void Draw(vxCamera camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;
            // beamBounds is changed in place, so each Draw shrinks the last result again until
            // SetOrientation rebuilds it: width 100 at Alpha 0.5 becomes 50, then 25. Height uses
            // Alpha times 1.5 clamped to 1, so it only shrinks once Alpha drops below about 0.67.
            PairedEntity.beamBounds.Width =(int)(PairedEntity.beamBounds.Width * PairedEntity.Alpha);
            PairedEntity.beamBounds.Height = (int)(PairedEntity.beamBounds.Height * MathHelper.Clamp( PairedEntity.Alpha*1.5f,0,1));

            // Adding PiOver2 turns the sprite a quarter turn from rot.
            vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, PairedEntity.beamBounds,
                PairedEntity.SpriteSourceRectangle, Color.White, MathHelper.PiOver2 + PairedEntity.rot, PairedEntity.Origin, SpriteEffects.None, 1);
        }
    }
}
