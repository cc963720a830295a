/*
 * A smoke puff that drifts 3 units down each update and fades from a requested alpha of 1.5. It
 * disposes itself once its alpha is below zero, and it is not drawn off screen.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace SpaceEscape.Entities
{
    public class FlareSmokeEntity : BaseEntity
    {
        public FlareSmokeEntity(Vector2 Position) : base(EntitiesKeys.Flare, Position)
        {
            IsDrawableOffScreen = false;
            DisplayColor = Color.GhostWhite * 0.5f;
            Alpha_Req = 1.5f;
        }

        public override void Update()
        {
            base.Update();

            Alpha_Req -= 0.005f;
            Position += new Vector2(0, 3);

            if(Alpha < 0)
            {
                MarkForDisposal();
            }
        }
    }
}
