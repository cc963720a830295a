// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System;
using System.Collections.Generic;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>A polygon; collisions use the box around it.</summary>
    public class PolygonShape : Shape
    {
        public PolygonShape(Vertices vertices, float density)
            : base(density)
        {
            Vertices = Copy(vertices);
        }

        public Vertices Vertices { get; private set; }

        internal override float Area
        {
            get { return Math.Abs(SignedArea()); }
        }

        internal override Vector2 Centroid
        {
            get
            {
                float area = SignedArea();
                if (Math.Abs(area) < 1e-9f)
                    return Average();
                Vector2 sum = Vector2.Zero;
                for (int i = 0; i < Vertices.Count; i++)
                {
                    Vector2 a = Vertices[i];
                    Vector2 b = Vertices[(i + 1) % Vertices.Count];
                    float cross = a.X * b.Y - b.X * a.Y;
                    sum += (a + b) * cross;
                }
                return sum / (6f * area);
            }
        }

        internal override float SpreadSquared
        {
            get
            {
                if (Vertices.Count == 0)
                    return 0f;
                Vector2 min = Vertices[0];
                Vector2 max = Vertices[0];
                foreach (Vector2 v in Vertices)
                {
                    min = Vector2.Min(min, v);
                    max = Vector2.Max(max, v);
                }
                Vector2 size = max - min;
                // Spread of a solid rectangle the size of the bounding box, (w² + h²) / 12,
                // whereas Farseer derives inertia from the polygon's own area.
                return (size.X * size.X + size.Y * size.Y) / 12f;
            }
        }

        /// <summary>
        /// Collides as the axis-aligned box around the transformed vertices, unlike Farseer, which
        /// collides the polygon itself, so a rotated or slanted shape touches anywhere in its
        /// bounding box.
        /// </summary>
        internal override void AddParts(Transform xf, List<ShapePart> parts)
        {
            if (Vertices.Count == 0)
                return;
            Vector2 first = MathUtils.Mul(ref xf, Vertices[0]);
            Vector2 min = first;
            Vector2 max = first;
            for (int i = 1; i < Vertices.Count; i++)
            {
                Vector2 v = MathUtils.Mul(ref xf, Vertices[i]);
                min = Vector2.Min(min, v);
                max = Vector2.Max(max, v);
            }
            parts.Add(ShapePart.Box(min, max));
        }

        private float SignedArea()
        {
            float area = 0f;
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vector2 a = Vertices[i];
                Vector2 b = Vertices[(i + 1) % Vertices.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return area / 2f;
        }

        private Vector2 Average()
        {
            Vector2 sum = Vector2.Zero;
            foreach (Vector2 v in Vertices)
                sum += v;
            return Vertices.Count > 0 ? sum / Vertices.Count : Vector2.Zero;
        }
    }
}
