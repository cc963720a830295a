// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Utils;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    /// <summary>A position <see cref="p"/> and a rotation <see cref="q"/>.</summary>
    public struct Transform
    {
        public Vector2 p;
        public Rot q;

        internal Transform(Vector2 position, float angle)
        {
            p = position;
            q = new Rot(angle);
        }
    }
}
