// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System;
using System.Collections.Generic;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    /// <summary>A circle centred on the body.</summary>
    public class CircleShape : Shape
    {
        public CircleShape(float radius, float density)
            : base(density)
        {
            Radius = radius;
        }

        public float Radius { get; private set; }

        internal override float Area
        {
            get { return (float)Math.PI * Radius * Radius; }
        }

        internal override Vector2 Centroid
        {
            get { return Vector2.Zero; }
        }

        internal override float SpreadSquared
        {
            get { return Radius * Radius / 2f; }
        }

        internal override void AddParts(Transform xf, List<ShapePart> parts)
        {
            parts.Add(ShapePart.Circle(xf.p, Radius));
        }
    }
}
