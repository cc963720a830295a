// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision
{
    /// <summary>
    /// One simple piece of a fixture in world coordinates: a circle, or a box
    /// (around a polygon, an edge or one segment of a chain).
    /// </summary>
    internal struct ShapePart
    {
        public bool IsCircle;
        public Vector2 Center;
        public float Radius;
        public Vector2 Min;
        public Vector2 Max;

        public static ShapePart Circle(Vector2 center, float radius)
        {
            return new ShapePart { IsCircle = true, Center = center, Radius = radius };
        }

        public static ShapePart Box(Vector2 min, Vector2 max)
        {
            return new ShapePart { IsCircle = false, Min = min, Max = max, Center = (min + max) / 2f };
        }
    }

    /// <summary>Overlap, point and ray tests between simple shape parts.</summary>
    internal static class SimpleCollision
    {
        private const float Epsilon = 1e-6f;

        /// <summary>
        /// True when the parts overlap; <paramref name="normal"/> then points from
        /// <paramref name="a"/> to <paramref name="b"/> and <paramref name="depth"/> is how far
        /// they must move apart along it.
        /// </summary>
        public static bool Overlap(ShapePart a, ShapePart b, out Vector2 normal, out float depth, out Vector2 point)
        {
            if (a.IsCircle && b.IsCircle)
                return CircleCircle(a, b, out normal, out depth, out point);
            if (a.IsCircle)
                return CircleBox(a, b, out normal, out depth, out point);
            if (b.IsCircle)
            {
                bool hit = CircleBox(b, a, out normal, out depth, out point);
                normal = -normal;
                return hit;
            }
            return BoxBox(a, b, out normal, out depth, out point);
        }

        private static bool CircleCircle(ShapePart a, ShapePart b, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 d = b.Center - a.Center;
            float distance = d.Length();
            depth = a.Radius + b.Radius - distance;
            normal = distance > Epsilon ? d / distance : Vector2.UnitY;
            point = a.Center + normal * (a.Radius - depth / 2f);
            return depth > 0f;
        }

        /// <summary>Circle <paramref name="c"/> against box <paramref name="box"/>; the normal points from the circle to the box.</summary>
        private static bool CircleBox(ShapePart c, ShapePart box, out Vector2 normal, out float depth, out Vector2 point)
        {
            Vector2 closest = Vector2.Clamp(c.Center, box.Min, box.Max);
            Vector2 d = closest - c.Center;
            float distance = d.Length();
            if (distance > Epsilon)
            {
                depth = c.Radius - distance;
                normal = d / distance;
                point = closest;
                return depth > 0f;
            }

            // The centre is inside the box: leave through the nearest face.
            float left = c.Center.X - box.Min.X;
            float right = box.Max.X - c.Center.X;
            float top = c.Center.Y - box.Min.Y;
            float bottom = box.Max.Y - c.Center.Y;
            float nearest = Math.Min(Math.Min(left, right), Math.Min(top, bottom));
            if (nearest == left)
                normal = Vector2.UnitX;
            else if (nearest == right)
                normal = -Vector2.UnitX;
            else if (nearest == top)
                normal = Vector2.UnitY;
            else
                normal = -Vector2.UnitY;
            depth = c.Radius + nearest;
            point = c.Center;
            return true;
        }

        private static bool BoxBox(ShapePart a, ShapePart b, out Vector2 normal, out float depth, out Vector2 point)
        {
            float overlapX = Math.Min(a.Max.X, b.Max.X) - Math.Max(a.Min.X, b.Min.X);
            float overlapY = Math.Min(a.Max.Y, b.Max.Y) - Math.Max(a.Min.Y, b.Min.Y);
            Vector2 lower = Vector2.Max(a.Min, b.Min);
            Vector2 upper = Vector2.Min(a.Max, b.Max);
            point = (lower + upper) / 2f;
            if (overlapX < overlapY)
            {
                depth = overlapX;
                normal = b.Center.X >= a.Center.X ? Vector2.UnitX : -Vector2.UnitX;
            }
            else
            {
                depth = overlapY;
                normal = b.Center.Y >= a.Center.Y ? Vector2.UnitY : -Vector2.UnitY;
            }
            return overlapX > 0f && overlapY > 0f;
        }

        public static bool Contains(ShapePart part, Vector2 p)
        {
            if (part.IsCircle)
                return Vector2.DistanceSquared(part.Center, p) <= part.Radius * part.Radius;
            return p.X >= part.Min.X && p.X <= part.Max.X && p.Y >= part.Min.Y && p.Y <= part.Max.Y;
        }

        /// <summary>
        /// Where the segment from <paramref name="p1"/> to <paramref name="p2"/> first enters the
        /// part, as a fraction of the segment (0..1), with the surface normal there. A segment
        /// that starts inside the part does not hit it.
        /// </summary>
        public static bool RayCast(ShapePart part, Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            return part.IsCircle
                ? RayCircle(part, p1, p2, out fraction, out normal)
                : RayBox(part, p1, p2, out fraction, out normal);
        }

        private static bool RayCircle(ShapePart c, Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            fraction = 0f;
            normal = Vector2.Zero;
            Vector2 s = p1 - c.Center;
            Vector2 r = p2 - p1;
            float a = Vector2.Dot(r, r);
            float b = Vector2.Dot(s, r);
            float cc = Vector2.Dot(s, s) - c.Radius * c.Radius;
            float discriminant = b * b - a * cc;
            if (a < Epsilon || cc < 0f || discriminant < 0f)
                return false;
            float t = (-b - (float)Math.Sqrt(discriminant)) / a;
            if (t < 0f || t > 1f)
                return false;
            fraction = t;
            normal = Vector2.Normalize(s + r * t);
            return true;
        }

        private static bool RayBox(ShapePart box, Vector2 p1, Vector2 p2, out float fraction, out Vector2 normal)
        {
            fraction = 0f;
            normal = Vector2.Zero;
            Vector2 d = p2 - p1;
            float tMin = 0f;
            float tMax = 1f;
            Vector2 entryNormal = Vector2.Zero;
            if (!Slab(p1.X, d.X, box.Min.X, box.Max.X, Vector2.UnitX, ref tMin, ref tMax, ref entryNormal))
                return false;
            if (!Slab(p1.Y, d.Y, box.Min.Y, box.Max.Y, Vector2.UnitY, ref tMin, ref tMax, ref entryNormal))
                return false;
            if (entryNormal == Vector2.Zero)
                return false; // started inside
            fraction = tMin;
            normal = entryNormal;
            return true;
        }

        private static bool Slab(float start, float delta, float min, float max, Vector2 axis,
            ref float tMin, ref float tMax, ref Vector2 entryNormal)
        {
            if (Math.Abs(delta) < Epsilon)
                return start >= min && start <= max;
            float t1 = (min - start) / delta;
            float t2 = (max - start) / delta;
            Vector2 n = -axis;
            if (t1 > t2)
            {
                float swap = t1;
                t1 = t2;
                t2 = swap;
                n = axis;
            }
            if (t1 > tMin)
            {
                tMin = t1;
                entryNormal = n;
            }
            tMax = Math.Min(tMax, t2);
            return tMin <= tMax;
        }
    }
}
