/*
 * Trail entity whose thickness, colour and fade rate are stored on its TrailRenderer. Callers add
 * a step each time the owner moves. Once 60 updates have passed, the entity fades by
 * DecrementRateFactor per update.
 */
using Microsoft.Xna.Framework;
using SpaceEscape.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace SpaceEscape.Entities
{
    public class TrailBase : vxEntity2D
    {
        private TrailRenderer trailRenderer;
        public float thk
        {
            get { return trailRenderer.thickness; }
            set { trailRenderer.thickness = value; }
        }
        public float DecrementRateFactor
        {
            get { return trailRenderer.DecrementRateFactor; }
            set { trailRenderer.DecrementRateFactor = value; }
        }

        public Color color
        {
            get { return trailRenderer.color; }
            set { trailRenderer.color = value; }
        }
        int i = 0;

        public TrailBase(vxGameplayScene2D Scene, Vector2 Position) : base(Scene, new Rectangle(0, 129, 63, 63), Position)
        {
            Rotation = Rotation;
            // trailRenderer is used in the constructor, so it must already have been created
            // through CreateRenderer by this point.
            Scale = 0;
            trailRenderer.Clear();
        }

        protected override vxEntityRenderer CreateRenderer()
        {
            if (trailRenderer == null)
            {
                trailRenderer = AddComponent<Graphics.TrailRenderer>();
            }
            return trailRenderer;
        }
        public void AddStep(Vector2 Position, float Rotation)
        {
            trailRenderer.AddStep(Position, Rotation);
        }
        public void Cap()
        {
            trailRenderer.Transparancy = 0;
        }
        public void Reset()
        {
            Alpha_Req = 1;
            // A zero decrement rate turns off the fade in Update, and resetting i restarts the
            // 60-update delay.
            trailRenderer.DecrementRateFactor = 0;
            i = 0;
            trailRenderer.Transparancy = 0;

        }
        public override void Update()
        {
            base.Update();

            base.Rotation = Alpha;

            i++;
            // Fading starts after 60 updates and stops once Alpha reaches zero. For example, a
            // rate of 0.01 lowers Alpha_Req from 1 to 0 over the next 100 updates.
            if (i > 60 && Alpha > 0)
            {
                Alpha_Req -= trailRenderer.DecrementRateFactor;
            }
        }
    }
}
