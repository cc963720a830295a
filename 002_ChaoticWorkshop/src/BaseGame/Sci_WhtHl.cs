/*
 * Implements a white hole, the type a Sci_BlckHl can use as its WormholeExit. It is a sensor
 * circle held by a GravityController whose negative strength is -0.5 during a run and 0 otherwise,
 * so it pushes nearby bodies away instead of pulling them. It also owns a vxDistortionEntity2D
 * built from the shared Sci_BlckHl.DistortionMap, which Update keeps on the hole's position and
 * spins. DrawDistoriton draws the black hole's static distortion texture in two counter-rotating
 * layers.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using FarseerPhysics.Controllers;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Whitehole", ContentPackType.BaseGame,
        ItemTypeGroup.Science, 272, 832, 64, 64)]
    public class Sci_WhtHl : BaseGameSandboxItem
    {
        private GravityController GravityController;
        vxDistortionEntity2D dist;
        public Sci_WhtHl(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Sci_WhtHl, position)
        {
            // A circle of radius 1 simulation unit and density 1.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation,
                1f, 1f,
                FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            PhysicCollider.Restitution = 0.25f;

            SetInitialSensorState(true);

            // The constructor strength of -30 only holds until the simulation first starts or
            // stops, because both of those handlers overwrite it. The reach is 150 pixels
            // converted to simulation units.
            GravityController = new GravityController(-30f,
                FarseerPhysics.ConvertUnits.ToSimUnits(150), 0);
            GravityController.AddBody(PhysicCollider);

            // Registered with the world here and removed in Dispose, so these two calls stay
            // paired.
            PhysicsSimulation.AddController(GravityController);

            // The distortion texture is the static map shared with Sci_BlckHl, so both hole types
            // use the same image.
            dist = new vxDistortionEntity2D(level, Sci_BlckHl.DistortionMap, position);
        }

        protected override void OnSimulationStart()
        {
            PhysicCollider.FixedRotation = false;
            GravityController.Strength = -0.5f;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            GravityController.Strength = 0;
            base.OnSimulationStop();
        }

        public override void Dispose()
        {
            base.Dispose();
            PhysicsSimulation.RemoveController(GravityController);
        }

        private float rot = 0;

        public override void Update()
        {
            base.Update();

            dist.Position = Position;
            // The distortion entity turns 0.1336 radians per update, against the positive
            // direction.
            dist.Rotation -= 0.1336f;
        }

        public override void DrawDistoriton()
        {
            rot += MathHelper.ToRadians(4.5f);

            // The shared texture is static and set outside this class, so nothing is drawn until
            // it exists.
            if (Sci_BlckHl.distortion != null)
            {
                vxGraphics.SpriteBatch.Draw(Sci_BlckHl.distortion, Position, null, new Color(255, 255, 255, 75), rot * 0.75f, Sci_BlckHl.distortion.Bounds.Size.ToVector2() / 2, Scale, SpriteEffect, LayerDepth);
                // The outer layer turns the other way at full rate. Its scale swings between Scale
                // - 0.05 and Scale + 0.35 as sin(rot / 8) varies.
                vxGraphics.SpriteBatch.Draw(Sci_BlckHl.distortion, Position, null, new Color(255, 255, 255, 75), -rot, Sci_BlckHl.distortion.Bounds.Size.ToVector2() / 2, Scale + 0.15f + (float)System.Math.Sin(rot * 0.125f) * 0.2f, SpriteEffect, LayerDepth);
            }
        }
    }
}
