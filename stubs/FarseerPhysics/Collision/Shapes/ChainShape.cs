// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>
    /// A chain of segments, closed into a loop when asked. Each segment collides on its own
    /// (as a thin box), so bodies inside a loop only touch its sides.
    /// </summary>
    public class ChainShape : Shape
    {
        public ChainShape(Vertices vertices, bool createLoop)
            : base(0f)
        {
            Vertices = Copy(vertices);
            IsLoop = createLoop;
        }

        public Vertices Vertices { get; private set; }

        internal bool IsLoop { get; private set; }

        internal override float Area
        {
            get { return 0f; }
        }

        internal override Vector2 Centroid
        {
            get { return Vector2.Zero; }
        }

        internal override float SpreadSquared
        {
            get { return 0f; }
        }

        internal override void AddParts(Transform xf, List<ShapePart> parts)
        {
            int segments = IsLoop ? Vertices.Count : Vertices.Count - 1;
            for (int i = 0; i < segments; i++)
            {
                Vector2 a = MathUtils.Mul(ref xf, Vertices[i]);
                Vector2 b = MathUtils.Mul(ref xf, Vertices[(i + 1) % Vertices.Count]);
                parts.Add(SegmentBox(a, b));
            }
        }
    }
}
