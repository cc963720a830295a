// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public static class MathUtils
    {
        /// <summary>Rotates <paramref name="v"/> by the transform's rotation, then moves it by its position.</summary>
        public static Vector2 Mul(ref Transform xf, Vector2 v)
        {
            return new Vector2(
                xf.q.c * v.X - xf.q.s * v.Y + xf.p.X,
                xf.q.s * v.X + xf.q.c * v.Y + xf.p.Y);
        }

        /// <summary>The inverse of <see cref="Mul"/>: world point to the transform's local frame.</summary>
        internal static Vector2 MulT(ref Transform xf, Vector2 v)
        {
            float x = v.X - xf.p.X;
            float y = v.Y - xf.p.Y;
            return new Vector2(xf.q.c * x + xf.q.s * y, -xf.q.s * x + xf.q.c * y);
        }
    }
}
