/*
 * Runs a plunger cannon item that fires one plunger per simulation run and then drives it. On the
 * second running update while on, it creates the plunger at an offset with its own rotation and
 * mirroring. From then on it calls the plunger's Update in its own Update and draws the plunger in
 * PostDraw, using the camera cached by Draw. Stopping the simulation disposes the plunger and
 * resets the counter.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Particles;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// The plunger cannon.
    /// </summary>
    [vxSandboxEntityMeta("", 1393, 1164, 96, 49)]
    [vxRegisterAsSandboxEntity("Plunger Cannon", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 672, 735, 76, 35, EntityType.Item)]
    public class Prjtl_PlungerCannon : BaseGameSandboxItem
    {
        public static SoundEffect SndFx1;

        private int Count;

        /// <summary>
        /// At most one plunger per run; its updates and drawing go through this cannon.
        /// </summary>
        private Prjtl_Plunger Plunger;

        vxCamera camera;

        public Prjtl_PlungerCannon(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Prjtl_PlungerCannon, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(72), ConvertUnits.ToSimUnits(16), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            HasOnTexture = true;          
            // The texture is generated from the collider's own shape in brown dots, so it matches
            // the 72 by 16 body.
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Dots, Color.Brown, 1);
            IsElectricItem = true;
        }

        public override void Update()
        {
            base.Update();

            // The plunger is updated here on every frame after it exists, even after the
            // simulation stops running, until OnSimulationStop disposes it.
            if (Plunger !=null)
            Plunger.Update();

            if (SimulationStatus == SimulationStatus.Running)
            {
                if (IsOn)
                {
                    Count++;
                    // Only the exact value 2 fires, and Count keeps growing, so one plunger
                    // launches per run; a cannon at (100, 100) spawns it at (95, 90).
                    if (Count == 2)
                    {
                        Plunger = new Prjtl_Plunger(CurrentLevel, this, Position - Vector2.UnitY *10+  -Vector2.UnitX *5);
                        // The plunger's launch force follows this copied rotation.
                        Plunger.Rotation = Rotation;
                        Plunger.SpriteEffect = this.SpriteEffect;
                    }
                }
            }
        }


        protected override void OnSimulationStart()
        {
            Count = 0;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            Count = 0;
            if (Plunger != null)
            {
                Plunger.Dispose();
                Plunger = null;
            }
            base.OnSimulationStop();
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            // Cached because PostDraw gets no camera; PostDraw uses the camera from the most
            // recent Draw.
            this.camera = camera;
            base.Draw(camera, renderpass);
        }


        public override void PostDraw(string renderpass)
        {
            base.PostDraw(renderpass);

            if (Plunger != null) //Fix for particle draw issue.
                Plunger.Draw(camera, renderpass);
        }
    }
}
