// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>The outline of a fixture, in the body's local coordinates.</summary>
    public abstract class Shape
    {
        /// <summary>Half the thickness given to edges and chain segments so their boxes are never flat.</summary>
        internal const float Skin = 0.01f;

        protected Shape(float density)
        {
            Density = density;
        }

        public float Density { get; private set; }

        /// <summary>Area covered by the shape (zero for edges and chains).</summary>
        internal abstract float Area { get; }

        /// <summary>Centre of the area, in local coordinates.</summary>
        internal abstract Vector2 Centroid { get; }

        /// <summary>Mean squared distance of the area from its centroid (for the moment of inertia).</summary>
        internal abstract float SpreadSquared { get; }

        /// <summary>Adds the simple world-space pieces used for collision.</summary>
        internal abstract void AddParts(Transform xf, List<ShapePart> parts);

        internal static ShapePart SegmentBox(Vector2 a, Vector2 b)
        {
            Vector2 skin = new Vector2(Skin, Skin);
            return ShapePart.Box(Vector2.Min(a, b) - skin, Vector2.Max(a, b) + skin);
        }

        internal static Vertices Copy(Vertices vertices)
        {
            Vertices copy = new Vertices(vertices.Count);
            copy.AddRange(vertices);
            return copy;
        }
    }
}
