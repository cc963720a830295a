/*
 * A beam particle for the ion cannon, registered through vxRegisterAsParticleSystem and drawn as a
 * stretched flare by IonCannonParticleSpriteRenderer. SetOrientation places it and builds the beam
 * rectangle and rotation, which the renderer reads on each draw.
 */
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace SpaceEscape.Particles
{
    [vxRegisterAsParticleSystem("ION Cannond Particle", 150)]
    public class IonCannonBeamParticle : PZBBaseParticle
    {

        public IonCannonBeamParticle(vxGameplayScene2D scene2D, Vector2 position, int index) : base(EntitiesKeys.Blank, index)
        {
            // Removes itself from the scene's entity list right after the base constructor runs.
            Scene.Entities.Remove(this);

            this.SpriteSourceRectangle = SpriteSheets.GetSpriteInfo(EntitiesKeys.Flare).Bounds;
            // Centering the origin on the flare sprite makes rotation turn it about its middle.
            this.Origin = new Vector2(SpriteSourceRectangle.Width / 2f, SpriteSourceRectangle.Height / 2f);

        }

        public Rectangle beamBounds;
        public float rot;
        SpaceEscape.Graphics.IonCannonParticleSpriteRenderer particleSpriteRenderer;

        protected override vxEntityRenderer CreateRenderer()
        {
            // The renderer is created on the first call and reused on later calls.
            if (particleSpriteRenderer == null)
            {
                particleSpriteRenderer = AddComponent<Graphics.IonCannonParticleSpriteRenderer>();
            }
            return particleSpriteRenderer;
        }
        public void SetOrientation(Vector2 position, float rotation, int width)
        {
            Position = position;
            // The rectangle starts at position and is twice the given width by 32 high, so width
            // 50 gives 100 by 32. The renderer shrinks it in place, so calling this again restores
            // the full size.
            beamBounds = new Rectangle(position.ToPoint(), new Point(width * 2, 32));
            rot = rotation;
        }

        public override vxIParticle OnParticleSpawned(vxGameObject emitter)
        {
            return base.OnParticleSpawned(emitter);
        }
    }
}
