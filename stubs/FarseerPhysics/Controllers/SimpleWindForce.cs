// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Controllers
{
    /// <summary>Wind: an area force blows along <see cref="Direction"/>, a point force away from the position.</summary>
    public class SimpleWindForce : AbstractForceController
    {
        public Vector2 Direction { get; set; }

        protected override Vector2 ForceDirection(Body body)
        {
            Vector2 direction = ForceType == ForceTypes.Area ? Direction : body.Position - Position;
            return direction == Vector2.Zero ? Vector2.Zero : Vector2.Normalize(direction);
        }
    }
}
