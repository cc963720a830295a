/*
 * A dynamic, freely rotating circle of radius 1 and density 2 that is a sensor, so it passes
 * through other bodies. The constructor sets these properties. OnFirstUpdate, OnSimulationStart
 * and OnSimulationStop set them again after their base calls, so whatever those base hooks change,
 * the wheel ends each one dynamic, free to rotate and a sensor.
 */
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.SDK.Entities
{
    public class EntityPulleyWheel : ChaoticBaseSandboxEntity
    {
        #region Constructors
        public EntityPulleyWheel(ChaoticBaseLevelScene level, 
            Microsoft.Xna.Framework.Vector2 position,
            float size) : base(level, position, true)
        {
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation,
               1, 2, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
          

            // A dynamic body is moved by gravity, contacts and impulses during a run.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            PhysicCollider.Restitution = 0.75f;
            SetInitialSensorState(true);

            UsesSpriteSheet = true;

            // The item type comes from GetItemTypeKey rather than from a literal string.
            ItemType = GetItemTypeKey(); 

        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            PhysicCollider.FixedRotation = false;
            IsSensor = true;
            PhysicCollider.BodyType = BodyType.Dynamic;
        }
        #endregion
        #region Methods
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            IsSensor = true;
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            PhysicCollider.BodyType = BodyType.Dynamic;
            IsSensor = true;
            PhysicCollider.FixedRotation = false;
            
        }
        #endregion

    }
}
