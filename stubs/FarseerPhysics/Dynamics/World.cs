// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using System.Collections.Generic;
using FarseerPhysics.Collision;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common.ConvexHull;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Dynamics
{
    /// <summary>
    /// Holds bodies, joints and controllers, and moves them one step at a time: controllers push,
    /// bodies move by their velocities, joints hold their anchors, then overlapping fixtures raise
    /// their events and solid ones are pushed apart.
    /// </summary>
    public class World
    {
        public World(Vector2 gravity)
        {
            Gravity = gravity;
            Enabled = true;
            BodyList = new List<Body>();
            JointList = new List<Joint>();
            ControllerList = new List<Controller>();
            ContactList = new List<Contact>();
            ContactManager = new ContactManager();
        }

        public Vector2 Gravity { get; set; }

        /// <summary>While false, <see cref="Step"/> does nothing.</summary>
        public bool Enabled { get; set; }

        public List<Body> BodyList { get; private set; }

        internal List<Joint> JointList { get; private set; }

        internal List<Controller> ControllerList { get; private set; }

        /// <summary>The pairs of fixtures that overlapped at the last step.</summary>
        public List<Contact> ContactList { get; private set; }

        public ContactManager ContactManager { get; private set; }

        internal void AddBody(Body body)
        {
            BodyList.Add(body);
            body.InWorld = true;
        }

        /// <summary>Removes the body with its joints and contacts (no separation events are raised).</summary>
        public void RemoveBody(Body body)
        {
            if (!BodyList.Remove(body))
                return;
            body.InWorld = false;
            foreach (Joint joint in body.JointList.ToArray())
                RemoveJoint(joint);
            ContactList.RemoveAll(c => c.FixtureA.Body == body || c.FixtureB.Body == body);
        }

        public void AddJoint(Joint joint)
        {
            if (JointList.Contains(joint))
                return;
            JointList.Add(joint);
            if (joint.BodyA != null)
                joint.BodyA.JointList.Add(joint);
            if (joint.BodyB != null)
                joint.BodyB.JointList.Add(joint);
        }

        public void RemoveJoint(Joint joint)
        {
            if (!JointList.Remove(joint))
                return;
            if (joint.BodyA != null)
                joint.BodyA.JointList.Remove(joint);
            if (joint.BodyB != null)
                joint.BodyB.JointList.Remove(joint);
        }

        public void AddController(Controller controller)
        {
            if (ControllerList.Contains(controller))
                return;
            ControllerList.Add(controller);
            controller.World = this;
        }

        public void RemoveController(Controller controller)
        {
            if (ControllerList.Remove(controller))
                controller.World = null;
        }

        /// <summary>Drops the forces and torques gathered on every body.</summary>
        public void ClearForces()
        {
            foreach (Body body in BodyList)
                body.ClearForces();
        }

        /// <summary>Advances the world by <paramref name="dt"/> seconds.</summary>
        public void Step(float dt)
        {
            if (!Enabled || dt <= 0f)
                return;

            foreach (Controller controller in ControllerList.ToArray())
            {
                if (controller.Enabled)
                    controller.Update(dt);
            }

            float fastest = 0f;
            foreach (Body body in BodyList.ToArray())
                fastest = System.Math.Max(fastest, body.IntegrateVelocity(dt, Gravity));

            // Fast bodies move in short sub-steps, so they meet what lies in their way instead of
            // passing through it (the stand-in's continuous collision).
            int steps = System.Math.Min(MaxSubSteps, System.Math.Max(1, (int)System.Math.Ceiling(fastest * dt / SubStepTranslation)));
            float h = dt / steps;
            for (int i = 0; i < steps; i++)
            {
                foreach (Body body in BodyList.ToArray())
                    body.IntegratePosition(h);

                foreach (Joint joint in JointList.ToArray())
                {
                    if (!joint.Enabled || !JointList.Contains(joint))
                        continue;
                    joint.Solve(h);
                    if (joint.GetReactionForce(1f / h).Length() > joint.Breakpoint)
                        RemoveJoint(joint);
                }

                UpdateContacts();
            }
        }

        /// <summary>The farthest a body moves in one sub-step (metres).</summary>
        private const float SubStepTranslation = 0.05f;

        private const int MaxSubSteps = 40;

        /// <summary>The overlap (metres) a contact is left with when bodies are pushed apart.</summary>
        private const float LinearSlop = 0.005f;

        /// <summary>
        /// Reports the fixtures the segment from <paramref name="point1"/> to
        /// <paramref name="point2"/> hits, using their simple shapes.
        /// </summary>
        public void RayCast(RayCastCallback callback, Vector2 point1, Vector2 point2)
        {
            float maxFraction = 1f;
            foreach (Body body in BodyList.ToArray())
            {
                if (!body.InWorld || !body.Enabled)
                    continue;
                foreach (Fixture fixture in body.FixtureList.ToArray())
                {
                    bool hit = false;
                    float best = float.MaxValue;
                    Vector2 bestNormal = Vector2.Zero;
                    foreach (ShapePart part in fixture.GetParts())
                    {
                        if (SimpleCollision.RayCast(part, point1, point2, out float fraction, out Vector2 normal) && fraction < best)
                        {
                            hit = true;
                            best = fraction;
                            bestNormal = normal;
                        }
                    }
                    if (!hit || best > maxFraction)
                        continue;

                    Vector2 point = point1 + (point2 - point1) * best;
                    float answer = callback(fixture, point, bestNormal, best);
                    if (answer == 0f)
                        return;
                    if (answer > 0f)
                        maxFraction = answer;
                }
            }
        }

        /// <summary>The first fixture whose simple shape contains the point, or null.</summary>
        public Fixture TestPoint(Vector2 point)
        {
            foreach (Body body in BodyList)
            {
                if (!body.Enabled)
                    continue;
                foreach (Fixture fixture in body.FixtureList)
                {
                    foreach (ShapePart part in fixture.GetParts())
                    {
                        if (SimpleCollision.Contains(part, point))
                            return fixture;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Finds overlapping fixtures, raises separation and collision events, pushes solid
        /// contacts apart and raises the post-solve events.
        /// </summary>
        private void UpdateContacts()
        {
            Dictionary<(Fixture, Fixture), Contact> known = new Dictionary<(Fixture, Fixture), Contact>();
            foreach (Contact contact in ContactList)
            {
                contact.Found = false;
                known[(contact.FixtureA, contact.FixtureB)] = contact;
            }

            List<Contact> touching = new List<Contact>();
            List<Contact> begun = new List<Contact>();
            Body[] bodies = BodyList.ToArray();
            Dictionary<Fixture, List<ShapePart>> parts = new Dictionary<Fixture, List<ShapePart>>();
            for (int i = 0; i < bodies.Length; i++)
            {
                Body a = bodies[i];
                if (!a.Enabled)
                    continue;
                for (int j = i + 1; j < bodies.Length; j++)
                {
                    Body b = bodies[j];
                    if (!b.Enabled || !a.ShouldCollide(b))
                        continue;
                    foreach (Fixture fa in a.FixtureList)
                    {
                        foreach (Fixture fb in b.FixtureList)
                        {
                            if (!fa.ShouldCollide(fb))
                                continue;
                            if (!Overlap(PartsOf(fa, parts), PartsOf(fb, parts), out Manifold manifold, out float depth))
                                continue;

                            // The normal points from the contact's fixture A to its fixture B.
                            Contact contact;
                            if (known.TryGetValue((fb, fa), out contact))
                            {
                                manifold.LocalNormal = -manifold.LocalNormal;
                            }
                            else if (!known.TryGetValue((fa, fb), out contact))
                            {
                                contact = new Contact(fa, fb);
                                known[(fa, fb)] = contact;
                                begun.Add(contact);
                            }
                            contact.Manifold = manifold;
                            contact.Depth = depth;
                            contact.Found = true;
                            touching.Add(contact);
                        }
                    }
                }
            }

            foreach (Contact contact in ContactList.ToArray())
            {
                if (contact.Found || !ContactList.Remove(contact))
                    continue;
                contact.FixtureA.Body.RaiseOnSeparation(contact.FixtureA, contact.FixtureB);
                contact.FixtureB.Body.RaiseOnSeparation(contact.FixtureB, contact.FixtureA);
            }

            foreach (Contact contact in begun)
            {
                if (!contact.FixtureA.Body.InWorld || !contact.FixtureB.Body.InWorld)
                    continue;
                ContactList.Add(contact);
                bool keepA = contact.FixtureA.Body.RaiseOnCollision(contact.FixtureA, contact.FixtureB, contact);
                bool keepB = contact.FixtureB.Body.RaiseOnCollision(contact.FixtureB, contact.FixtureA, contact);
                if (!keepA || !keepB)
                    contact.Enabled = false;
            }

            List<(Contact, ContactVelocityConstraint)> solved = new List<(Contact, ContactVelocityConstraint)>();
            foreach (Contact contact in touching)
            {
                if (!IsSolid(contact))
                    continue;
                solved.Add((contact, Push(contact)));
            }

            foreach ((Contact contact, ContactVelocityConstraint impulse) in solved)
            {
                ContactManager.RaisePostSolve(contact, impulse);
                contact.FixtureA.RaiseAfterCollision(contact.FixtureB, contact, impulse);
                contact.FixtureB.RaiseAfterCollision(contact.FixtureA, contact, impulse);
            }
        }

        private static List<ShapePart> PartsOf(Fixture fixture, Dictionary<Fixture, List<ShapePart>> cache)
        {
            if (!cache.TryGetValue(fixture, out List<ShapePart> parts))
            {
                parts = fixture.GetParts();
                cache[fixture] = parts;
            }
            return parts;
        }

        /// <summary>The deepest overlap between any piece of one fixture and any piece of the other.</summary>
        private static bool Overlap(List<ShapePart> partsA, List<ShapePart> partsB, out Manifold manifold, out float depth)
        {
            manifold = new Manifold();
            depth = 0f;
            bool found = false;
            foreach (ShapePart a in partsA)
            {
                foreach (ShapePart b in partsB)
                {
                    if (SimpleCollision.Overlap(a, b, out Vector2 normal, out float d, out Vector2 point) && d > depth)
                    {
                        found = true;
                        depth = d;
                        manifold.PointCount = 1;
                        manifold.LocalNormal = normal;
                        manifold.LocalPoint = point;
                    }
                }
            }
            return found;
        }

        /// <summary>A contact that still stands, between bodies still in the world, with no sensor.</summary>
        private bool IsSolid(Contact contact)
        {
            Fixture fa = contact.FixtureA;
            Fixture fb = contact.FixtureB;
            return contact.Enabled && ContactList.Contains(contact)
                && !fa.IsSensor && !fb.IsSensor
                && fa.Body.InWorld && fb.Body.InWorld
                && fa.Body.Enabled && fb.Body.Enabled;
        }

        /// <summary>
        /// Moves the bodies apart along the normal (shared by inverse mass, so only dynamic bodies
        /// move) and drops the velocity with which they were moving into each other (bouncing back
        /// by the larger restitution when they met faster than 1 m/s). Friction then acts along
        /// the contact at the touching point, up to the mixed friction times that push, towards
        /// the contact's tangent speed (turning round fixtures, which roll).
        /// </summary>
        private static ContactVelocityConstraint Push(Contact contact)
        {
            Body a = contact.FixtureA.Body;
            Body b = contact.FixtureB.Body;
            ContactVelocityConstraint impulse = new ContactVelocityConstraint { pointCount = 1 };
            float invA = a.InvMass;
            float invB = b.InvMass;
            float sum = invA + invB;
            if (sum <= 0f)
                return impulse;

            // As Box2D, a resting contact keeps a slop of overlap, so it stays touching.
            Vector2 normal = contact.Normal;
            float depth = System.Math.Max(0f, contact.Depth - LinearSlop);
            a.Position -= normal * (depth * invA / sum);
            b.Position += normal * (depth * invB / sum);

            float approach = Vector2.Dot(b.LinearVelocity - a.LinearVelocity, normal);
            if (approach >= 0f)
                return impulse;
            float restitution = approach < -1f ? System.Math.Max(contact.FixtureA.Restitution, contact.FixtureB.Restitution) : 0f;
            float j = -(1f + restitution) * approach / sum;
            if (invA > 0f)
                a.LinearVelocity -= normal * (j * invA);
            if (invB > 0f)
                b.LinearVelocity += normal * (j * invB);
            impulse.points[0].normalImpulse = j;

            Vector2 tangent = new Vector2(normal.Y, -normal.X);
            Vector2 rA = contact.Manifold.LocalPoint - a.Position;
            Vector2 rB = contact.Manifold.LocalPoint - b.Position;
            // Only round fixtures roll: the stand-in's boxes are not turned by their contacts.
            float iA = contact.FixtureA.Shape is CircleShape ? a.InvInertia : 0f;
            float iB = contact.FixtureB.Shape is CircleShape ? b.InvInertia : 0f;
            float rtA = Cross(rA, tangent);
            float rtB = Cross(rB, tangent);
            float k = sum + iA * rtA * rtA + iB * rtB * rtB;
            float slide = Vector2.Dot(b.PointVelocity(iB > 0f ? rB : Vector2.Zero) - a.PointVelocity(iA > 0f ? rA : Vector2.Zero), tangent) - contact.TangentSpeed;
            float limit = (float)System.Math.Sqrt(contact.FixtureA.Friction * contact.FixtureB.Friction) * j;
            float f = MathHelper.Clamp(-slide / k, -limit, limit);
            if (f == 0f)
                return impulse;
            Vector2 p = tangent * f;
            if (invA > 0f)
            {
                a.LinearVelocity -= p * invA;
                a.AngularVelocity -= iA * Cross(rA, p);
            }
            if (invB > 0f)
            {
                b.LinearVelocity += p * invB;
                b.AngularVelocity += iB * Cross(rB, p);
            }
            impulse.points[0].tangentImpulse = f;
            return impulse;
        }

        private static float Cross(Vector2 a, Vector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }
    }
}
