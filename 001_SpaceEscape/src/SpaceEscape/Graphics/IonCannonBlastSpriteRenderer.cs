/*
 * Draws an ion cannon blast as one sprite from the entities sheet, stretched over the blast's
 * beamBounds and faded by its Alpha; nothing is drawn while the blast is disabled.
 */
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SpaceEscape.Graphics
{
    public class IonCannonBlastSpriteRenderer : vxSpriteRenderer
    {
        SpaceEscape.Entities.IonCannonBlast PairedEntity;

        protected override void Initialise()
        {
            base.Initialise();

            PairedEntity = (Entities.IonCannonBlast)base.PairedEntity;

        }
        
        public override void Draw(vxCamera camera, string renderpass)
        {
            if (!PairedEntity.IsEnabled)
                return;
            // Adding Pi turns the sprite half a turn past BeamRotation; the layer depth is fixed
            // at 0.5.
            vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, PairedEntity.beamBounds,
                PairedEntity.SpriteSourceRectangle, Color.White* PairedEntity.Alpha, MathHelper.Pi + PairedEntity.BeamRotation, PairedEntity.Origin, SpriteEffects.None, 0.5f);

        }
    }
}
