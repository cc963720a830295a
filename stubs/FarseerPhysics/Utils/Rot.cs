// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System;

namespace FarseerPhysics.Utils
{
    /// <summary>A rotation, kept as its sine and cosine.</summary>
    public struct Rot
    {
        public float s;
        public float c;

        internal Rot(float angle)
        {
            s = (float)Math.Sin(angle);
            c = (float)Math.Cos(angle);
        }

        public void Set(float angle)
        {
            s = (float)Math.Sin(angle);
            c = (float)Math.Cos(angle);
        }
    }
}
