/*
 * Defines a small circular connector that belongs to a parent item, as used at the truss ends. It
 * is a sensor, so it anchors joints without colliding. It holds fixed rotation while editing and
 * rotates freely while the simulation runs.
 */
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using VerticesEngine.Audio;
using FarseerPhysics.Factories;
using FarseerPhysics;
using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.Entities;

namespace ChaoticWorkshop.BaseGame
{
    public class Joint_Cnctr : BaseGameSandboxItem
    {
        /// <summary>
        /// Item that owns this connector, set once in the constructor.
        /// </summary>
        public BaseGameSandboxItem Parent;

        public Joint_Cnctr(SDK.ChaoticBaseLevelScene level, Vector2 position, BaseGameSandboxItem Parent) : base(level, ItemTypes.Item_None, position, false)
        {
            this.Parent = Parent;
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .5f, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.Restitution = 0.25f;
            IsSensor = true;
        }

        protected override void OnSimulationStart()
        {
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Only rotation is locked again on stop, and the body stays dynamic.
            PhysicCollider.FixedRotation = true;
            base.OnSimulationStop();
        }
    }    
}
