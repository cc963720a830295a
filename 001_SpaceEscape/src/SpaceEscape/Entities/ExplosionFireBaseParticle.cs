/*
 * A smaller fire variant: it uses the flare sprite, aims for a small size and fades five times
 * faster than its base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;

namespace SpaceEscape.Entities
{
    public class ExplosionFireBaseParticle : ExplosionBaseParticle
    {
        public static int orange = 0;
        public ExplosionFireBaseParticle() : base()
        {
            Scale = 0;
            SpriteSourceRectangle = SpriteSheets.GetSpriteInfo(EntitiesKeys.Flare).Bounds;

            // The static counter is shared across all instances, so the 3rd, 6th, 9th and later
            // multiples built are orange, and the rest are red.
            orange++;

            if (orange % 3 == 0)
            {
                DisplayColor = Color.Orange;
            }
            else
            {
                DisplayColor = Color.Red;
            }

            ExplosionSize = 0.25f;
            decrement = 0.05f;

        }
    }
}
