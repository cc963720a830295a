// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Controllers
{
    /// <summary>
    /// Each body added with <see cref="AddBody"/> pulls every other dynamic body of the world
    /// with Strength * m1 * m2 / d² while the distance d lies between MinRadius and MaxRadius
    /// (a negative strength pushes).
    /// </summary>
    public class GravityController : Controller
    {
        private readonly List<Body> _attractors = new List<Body>();

        public GravityController(float strength, float maxRadius, float minRadius)
        {
            Strength = strength;
            MaxRadius = maxRadius;
            MinRadius = minRadius;
        }

        public float Strength { get; set; }

        private float MaxRadius { get; set; }

        private float MinRadius { get; set; }

        public void AddBody(Body body)
        {
            _attractors.Add(body);
        }

        public override void Update(float dt)
        {
            if (World == null || Strength == 0f)
                return;
            foreach (Body attractor in _attractors)
            {
                if (!attractor.Enabled)
                    continue;
                foreach (Body body in World.BodyList.ToArray())
                {
                    if (body == attractor || body.BodyType != BodyType.Dynamic || !body.Enabled)
                        continue;
                    Vector2 d = attractor.Position - body.Position;
                    float distance = d.Length();
                    if (distance < 1e-4f || distance < MinRadius || distance > MaxRadius)
                        continue;
                    float force = Strength * body.Mass * attractor.Mass / (distance * distance);
                    body.ApplyForce(d / distance * force);
                }
            }
        }
    }
}
