// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    public static class PolygonTools
    {
        /// <summary>A rectangle centred on the origin, from its half width and half height.</summary>
        public static Vertices CreateRectangle(float hx, float hy)
        {
            return new Vertices(4)
            {
                new Vector2(-hx, -hy),
                new Vector2(hx, -hy),
                new Vector2(hx, hy),
                new Vector2(-hx, hy),
            };
        }

        /// <summary>
        /// A gear outline centred on the origin: <paramref name="numberOfTeeth"/> teeth of height
        /// <paramref name="toothHeight"/> standing on a circle of <paramref name="radius"/>. Each
        /// tooth takes half of its share of the circle, and its flat top takes
        /// <paramref name="tipPercentage"/> percent of that half.
        /// </summary>
        public static Vertices CreateGear(float radius, int numberOfTeeth, float tipPercentage, float toothHeight)
        {
            Vertices vertices = new Vertices(numberOfTeeth * 4);
            float step = MathHelper.TwoPi / numberOfTeeth;
            float toothAngle = step / 2f;
            float tip = MathHelper.Clamp(tipPercentage / 100f, 0f, 1f);
            float tipStart = toothAngle * (1f - tip) / 2f;
            float tipEnd = toothAngle * (1f + tip) / 2f;
            float outer = radius + toothHeight;
            for (int i = 0; i < numberOfTeeth; i++)
            {
                float a = i * step;
                vertices.Add(Polar(radius, a));
                vertices.Add(Polar(outer, a + tipStart));
                vertices.Add(Polar(outer, a + tipEnd));
                vertices.Add(Polar(radius, a + toothAngle));
            }
            return vertices;
        }

        private static Vector2 Polar(float length, float angle)
        {
            return new Vector2(length * (float)Math.Cos(angle), length * (float)Math.Sin(angle));
        }
    }
}
