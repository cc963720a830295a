/*
 * Cross bow launcher: an electric item with a 64 by 32 brown cartoon body. Once the simulation
 * runs and it is switched on, it spawns one Prjtl_CrossBowArrow and then updates and draws that
 * arrow itself. The arrow is created on the second qualifying Update and updated at the start of
 * each later Update. It is drawn in PostDraw with the camera saved in Draw and disposed when the
 * simulation stops. Count is reset on both start and stop, so each run fires once.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Cross Bow", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 1336, 752, 64, 64, EntityType.PlayerGame)]
    public class Prjtl_CrossBow : BaseGameSandboxItem
    {
        public static SoundEffect SndFx1;
        /// <summary>
        /// Counts Updates made while running and switched on since the last start or stop; only the
        /// value 2 fires.
        /// </summary>
        int Count;
        Prjtl_CrossBowArrow arrow;
        /// <summary>
        /// Last camera passed to Draw, kept for PostDraw, which receives none. It is null until the
        /// first Draw.
        /// </summary>
        vxCamera camera;
        public Prjtl_CrossBow(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_PlungerCannon, position, false)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(32), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            HasOnTexture = true;
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Cartoon, Color.Brown);
            IsElectricItem = true;
        }


        public override void Update()
        {
            base.Update();
            // Runs before the spawn check, so an arrow created this frame gets its first Update on
            // the next frame.
            arrow?.Update();
            if (SimulationStatus == SimulationStatus.Running && IsOn)
            {
                Count++;

                // Count keeps rising past 2, so no second arrow is made in the same run.
                if (Count == 2)
                {
                    // The spawn point is 10 units above and 5 units left of the launcher position;
                    // the arrow copies its rotation and sprite flip.
                    arrow = new Prjtl_CrossBowArrow(CurrentLevel, this, Position - Vector2.UnitY * 10 - Vector2.UnitX * 5);
                    arrow.Rotation = Rotation;
                    arrow.SpriteEffect = SpriteEffect;
                    // Keeps the new arrow from colliding with its own launcher.
                    PhysicCollider.IgnoreCollisionWith(arrow.PhysicCollider);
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
            // The arrow's Dispose also removes its weld joint if it had stuck to something.
            if (arrow != null)
            {
                arrow.Dispose();
                arrow = null;
            }
            base.OnSimulationStop();
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            this.camera = camera;
            base.Draw(camera, renderpass);
        }

        public override void PostDraw(string renderpass)
        {
            base.PostDraw(renderpass);
            arrow?.Draw(camera, renderpass);
        }
    }
}
