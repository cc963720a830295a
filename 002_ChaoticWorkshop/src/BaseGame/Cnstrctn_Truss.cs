/*
 * Builds a 16 by 128 truss with a connector node joined to each end by a revolute joint, so other
 * items can attach at its ends. While editing, the truss is static with fixed rotation so it stays
 * where it was placed. Simulation start makes it dynamic and free to rotate, and simulation stop
 * restores the editing state.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;

namespace ChaoticWorkshop.BaseGame
{
    public class Cnstrctn_Truss : BaseGameSandboxItem
    {
        /// <summary>
        /// Connector pinned at offset (0, -64) from the truss centre. The bottom connector mirrors
        /// it at (0, 64).
        /// </summary>
        Joint_Cnctr topcnctr;
        Joint_Cnctr btmcnctr;

        public Cnstrctn_Truss(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Cnstrctn_Truss, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(16), ConvertUnits.ToSimUnits(128), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.FixedRotation = true;
            topcnctr = new Joint_Cnctr(CurrentLevel, position, this);
            btmcnctr = new Joint_Cnctr(CurrentLevel, position, this);            
            // An offset of 64 is half the 128 height, so each joint's anchor on the truss sits at
            // one end, while the connector is held by its own centre. Both connectors start at the
            // truss centre.
            RevoluteJoint rj1 = new RevoluteJoint(PhysicCollider, topcnctr.PhysicCollider, ConvertUnits.ToSimUnits(new Vector2(0, -64)), Vector2.Zero, false);
            RevoluteJoint rj2 = new RevoluteJoint(PhysicCollider, btmcnctr.PhysicCollider, ConvertUnits.ToSimUnits(new Vector2(0, 64)), Vector2.Zero, false);

            PhysicsSimulation.AddJoint(rj1);
            PhysicsSimulation.AddJoint(rj2);
        }

        protected override void OnSimulationStart()
        {
            // The connectors only move with the truss once it is dynamic. Re-locking on stop keeps
            // it from drifting or spinning while it is edited.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            base.OnSimulationStop();
        }
    }

}
