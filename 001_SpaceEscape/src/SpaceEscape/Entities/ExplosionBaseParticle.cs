/*
 * A reusable explosion cloud sprite. Activate places it, resets alpha to 1 and picks a random size
 * factor. Update grows its scale toward that size, and after 60 updates it fades until Deactivate
 * sets the scale back to zero.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Utilities;

namespace SpaceEscape.Entities
{
    public class ExplosionBaseParticle : vxEntity2D
    {
        public float ExplosionSize = 3;
        public float decrement = 0.01f;
        float rand;
        public Random random;

        public bool IsActivated;

        public ExplosionBaseParticle() : base((vxGameplayScene2D)vxEngine.Instance.CurrentScene, SpriteSheets.GetSpriteInfo(EntitiesKeys.ExplosionCloud1).Bounds, Vector2.Zero)
        {
            Scale = 0;
            random = new Random();
        }

        public virtual void Activate(Vector2 Position)
        {
            base.Position = Position;
            IsActivated = true;
            Scale = 0;

            // rand lies in [0,1), so with ExplosionSize 3 the target scale is between 4 and 7.5.
            rand =(float)random.NextDouble();

            Alpha = 1;
            Alpha_Req = 1;
        }

        public virtual void Deactivate()
        {
            Scale = 0;
        }

        

        int i;

        public override void Update()
        {
            base.Update();
            i++;
            // For the first 60 updates the counter lets the particle stay at full alpha. After
            // that, each update subtracts decrement: 100 updates at 0.01.
            if (i > 60)
            {
                Alpha_Req -= decrement;
            }

            if (Alpha_Req < 0)
            {
                Deactivate();
            }

            if (IsActivated)
            {
                // Growth happens only after Activate. Smooth eases the scale toward the target at
                // rate 3.
                Scale = vxMathHelper.Smooth(Scale, (1 + (rand * 3.5f)) + ExplosionSize, 3);
            }

        }
    }

}
