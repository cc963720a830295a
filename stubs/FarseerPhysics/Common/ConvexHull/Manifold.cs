// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common.ConvexHull
{
    /// <summary>
    /// Where two fixtures touch. The stand-in finds at most one point, so PointCount is 0 or 1;
    /// LocalNormal and LocalPoint are given in world coordinates, the normal pointing from
    /// fixture A to fixture B.
    /// </summary>
    public struct Manifold
    {
        public int PointCount;
        public Vector2 LocalNormal;
        public Vector2 LocalPoint;
    }
}
