// Stand-in for the VerticesEngine game engine: the default sprite renderer.
using Microsoft.Xna.Framework;

namespace VerticesEngine.Graphics
{
    /// <summary>Draws its entity's sprite: its own texture, else its region of the main sprite sheet (nothing without a region, as a particle that only plays an animation).</summary>
    public class vxSpriteRenderer : vxEntityRenderer
    {
        public override void Draw(vxCamera camera, string renderpass)
        {
            if (!(PairedEntity is vxEntity2D entity) || !entity.IsEnabled)
                return;
            var texture = entity.Texture ?? (entity.SpriteSourceRectangle.IsEmpty ? null : vxGraphics.MainSpriteSheet);
            if (texture == null)
                return;
            Rectangle? source = entity.SpriteSourceRectangle.IsEmpty ? (Rectangle?)null : entity.SpriteSourceRectangle;
            vxGraphics.SpriteBatch.Draw(texture, entity.Position, source, entity.DisplayColor * entity.Alpha,
                entity.Rotation, entity.Origin, entity.Scale, entity.SpriteEffect, entity.LayerDepth);
        }
    }
}
