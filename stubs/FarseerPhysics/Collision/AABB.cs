// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision
{
    /// <summary>An axis-aligned box given by its lower and upper corners.</summary>
    public struct AABB
    {
        public Vector2 LowerBound;
        public Vector2 UpperBound;

        /// <summary>A box of the given size around <paramref name="center"/>.</summary>
        public AABB(Vector2 center, float width, float height)
        {
            Vector2 half = new Vector2(width / 2f, height / 2f);
            LowerBound = center - half;
            UpperBound = center + half;
        }
    }
}
