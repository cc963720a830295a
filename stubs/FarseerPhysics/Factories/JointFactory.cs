// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Factories
{
    /// <summary>Makes joints and adds them to the world.</summary>
    public static class JointFactory
    {
        /// <summary>A pin at <paramref name="anchor"/>, given in body B's local coordinates.</summary>
        public static RevoluteJoint CreateRevoluteJoint(World world, Body bodyA, Body bodyB, Vector2 anchor)
        {
            Vector2 localA = bodyA.GetLocalPoint(bodyB.GetWorldPoint(anchor));
            return Add(world, new RevoluteJoint(bodyA, bodyB, localA, anchor));
        }

        public static RevoluteJoint CreateRevoluteJoint(World world, Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
        {
            return Add(world, new RevoluteJoint(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates));
        }

        public static WeldJoint CreateWeldJoint(World world, Body bodyA, Body bodyB, Vector2 anchorA, Vector2 anchorB, bool useWorldCoordinates = false)
        {
            return Add(world, new WeldJoint(bodyA, bodyB, anchorA, anchorB, useWorldCoordinates));
        }

        public static AngleJoint CreateAngleJoint(World world, Body bodyA, Body bodyB)
        {
            return Add(world, new AngleJoint(bodyA, bodyB));
        }

        /// <summary>Keeps the two body centres at their present distance.</summary>
        public static DistanceJoint CreateDistanceJoint(World world, Body bodyA, Body bodyB)
        {
            return Add(world, new DistanceJoint(bodyA, bodyB, Vector2.Zero, Vector2.Zero));
        }

        private static T Add<T>(World world, T joint) where T : Joint
        {
            world.AddJoint(joint);
            return joint;
        }
    }
}
