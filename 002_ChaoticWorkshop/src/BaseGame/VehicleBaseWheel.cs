using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Newtonsoft.Json;
#if ANDROID
using Plugin.CurrentActivity;
#endif
using VerticesEngine;
using VerticesEngine.Graphics;

using VerticesEngine.Input;

namespace ChaoticWorkshop.BaseGame
{
    public class VehicleBaseWheel : ChaoticBaseSandboxEntity
    {
        VehicleBaseEntity _vehicle; protected VehicleBaseEntity Vehicle { get => _vehicle;}

        protected bool UseDebug = false;

        public VehicleBaseWheel(ChaoticBaseLevelScene level, Vector2 position, VehicleBaseEntity vehicle, float radius) : base(level, position, true)
        {
            _vehicle = vehicle;
            // Pixel radius divided by 32 gives sim units, e.g. 12 -> 0.375; density 1.
            var shape = new CircleShape(radius / 32, 1);
            PhysicCollider = new Body(level.PhysicsSimulation);
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Position = FarseerPhysics.ConvertUnits.ToSimUnits(position);
            var fixture = PhysicCollider.CreateFixture(shape);
            // High friction gives the driven wheel grip on surfaces.
            PhysicCollider.Friction = 3f;

            // Wheels start as sensors so they pass through items while editing.
            IsSensor = true;
            SetInitialSensorState(true);

            // debug stuff
            if (UseDebug)
            {
                UsesSpriteSheet = false;
                Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Polygons, Color.Gray);
                Origin = Texture.Bounds.Size.ToVector2() / 2;
            }
        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            // Re-asserts the editing state after the base first update.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            PhysicCollider.IsSensor = true;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            PhysicCollider.IsSensor = false;
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            // The body stays dynamic but becomes a rotation-locked sensor, held by its joint to
            // the static chassis.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.IsSensor = true;
        }
    }
}
