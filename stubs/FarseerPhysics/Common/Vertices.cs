// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Common
{
    /// <summary>A list of points outlining a shape.</summary>
    public class Vertices : List<Vector2>
    {
        public Vertices(int capacity)
            : base(capacity)
        {
        }
    }
}
