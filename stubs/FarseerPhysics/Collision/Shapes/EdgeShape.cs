// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>A line segment; collisions use the thin box around it. It has no area.</summary>
    public class EdgeShape : Shape
    {
        public EdgeShape(Vector2 start, Vector2 end)
            : base(0f)
        {
            Vertex1 = start;
            Vertex2 = end;
        }

        public Vector2 Vertex1 { get; private set; }

        public Vector2 Vertex2 { get; private set; }

        internal override float Area
        {
            get { return 0f; }
        }

        internal override Vector2 Centroid
        {
            get { return (Vertex1 + Vertex2) / 2f; }
        }

        internal override float SpreadSquared
        {
            get { return 0f; }
        }

        internal override void AddParts(Transform xf, List<ShapePart> parts)
        {
            parts.Add(SegmentBox(MathUtils.Mul(ref xf, Vertex1), MathUtils.Mul(ref xf, Vertex2)));
        }
    }
}
