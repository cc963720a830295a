// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Controllers
{
    /// <summary>
    /// Pushes every dynamic body of the world each step with a force of <see cref="Strength"/>,
    /// weakened with the distance from <see cref="Position"/> as <see cref="DecayMode"/> says.
    /// </summary>
    public abstract class AbstractForceController : Controller
    {
        public enum DecayModes
        {
            /// <summary>Full strength everywhere.</summary>
            None,

            /// <summary>Full strength up to DecayStart, falling linearly to nothing at DecayEnd.</summary>
            Linear,
        }

        public enum ForceTypes
        {
            /// <summary>Pushes away from Position.</summary>
            Point,

            /// <summary>Pushes every body the same way.</summary>
            Area,
        }

        public Vector2 Position { get; set; }

        public float Strength { get; set; }

        /// <summary>Kept for the games; the stand-in's force does not vary.</summary>
        public float Variation { get; set; }

        public DecayModes DecayMode { get; set; }

        public float DecayStart { get; set; }

        public float DecayEnd { get; set; }

        public ForceTypes ForceType { get; set; }

        public override void Update(float dt)
        {
            if (World == null)
                return;
            foreach (Body body in World.BodyList.ToArray())
            {
                if (body.BodyType != BodyType.Dynamic || !body.Enabled)
                    continue;
                float strength = Strength * Decay(Vector2.Distance(body.Position, Position));
                if (strength != 0f)
                    body.ApplyForce(ForceDirection(body) * strength);
            }
        }

        /// <summary>The unit direction in which <paramref name="body"/> is pushed.</summary>
        protected abstract Vector2 ForceDirection(Body body);

        private float Decay(float distance)
        {
            if (DecayMode == DecayModes.None || distance <= DecayStart)
                return 1f;
            if (distance >= DecayEnd)
                return 0f;
            return 1f - (distance - DecayStart) / (DecayEnd - DecayStart);
        }
    }
}
