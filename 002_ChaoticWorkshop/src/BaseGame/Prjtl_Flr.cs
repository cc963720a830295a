/*
 * Implements the flare fired by the flare gun. It is a small circle body that starts as a sensor,
 * becomes dynamic while the simulation runs, and is marked for disposal as soon as the simulation
 * stops.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using VerticesEngine;
using ChaoticWorkshop.SDK;

namespace ChaoticWorkshop.BaseGame
{
    public class Prjtl_Flr : BaseGameSandboxItem
    {
        public Prjtl_Flr(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Prjtl_Flr, position, true)
        {
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation,
                0.5f, 1f,
                FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            PhysicCollider.Restitution = 0.65f;

            SetInitialSensorState(true);

            // UserData points back to this entity so collision handlers that cast Body.UserData
            // can resolve the flare.
            PhysicCollider.UserData = this;
            PhysicCollider.OnCollision += Body_OnCollision;
        }

        /// <summary>
        /// A virtual hook that returns true so every contact resolves normally. Subclasses can
        /// override it to react to hits.
        /// </summary>
        public virtual bool Body_OnCollision(FarseerPhysics.Dynamics.Fixture fixtureA, FarseerPhysics.Dynamics.Fixture fixtureB, Contact contact)
        {
            return true;
        }

        protected override void OnSimulationStart()
        {
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Static;
            base.OnSimulationStop();
            // Disposal comes after the base stop logic, so a spawned flare is removed when the run
            // ends.
            this.MarkForDisposal();
        }
    }
}
