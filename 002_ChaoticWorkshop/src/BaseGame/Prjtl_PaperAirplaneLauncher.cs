/*
 * Paper airplane launcher: an electric item with a 64 by 32 brown cartoon body that launches one
 * Prjtl_PaperAirplane per simulation run while switched on. On the second Update made while
 * running and on, it spawns the plane offset from its position and makes itself ignore the plane's
 * body. From then on it updates the plane each frame and draws it in PostDraw with the camera
 * stored during Draw. Stopping the simulation disposes the plane and resets the counter.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Paper Airplane", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 1336, 625, 64, 64, EntityType.PlayerGame)]
    public class Prjtl_PaperAirplaneLauncher : BaseGameSandboxItem
    {
        public static SoundEffect SndFx1;
        /// <summary>
        /// Updates counted while running and switched on since the last start or stop.
        /// </summary>
        int Count;
        /// <summary>
        /// The plane of the current run; null before it spawns and after the simulation stops.
        /// </summary>
        Prjtl_PaperAirplane arrow;
        vxCamera camera;
        public Prjtl_PaperAirplaneLauncher(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_PlungerCannon, position, false)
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
            // Updates the plane before the spawn check, so a new plane waits one frame for its
            // first Update.
            arrow?.Update();
            if (SimulationStatus == SimulationStatus.Running && IsOn)
            {
                Count++;

                // Fires exactly when Count reaches 2; Count then keeps growing, so there is one
                // plane per run.
                if (Count == 2)
                {
                    // The spawn point sits 10 units above and 5 units left of the launcher;
                    // rotation and flip are copied next.
                    arrow = new Prjtl_PaperAirplane(CurrentLevel, this, Position - Vector2.UnitY * 10 - Vector2.UnitX * 5);
                    arrow.Rotation = Rotation;
                    arrow.SpriteEffect = SpriteEffect;
                    // Prevents the plane from hitting the launcher it starts inside.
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
            // Dispose also removes any weld joint the plane made.
            if (arrow != null)
            {
                arrow.Dispose();
                arrow = null;
            }
            base.OnSimulationStop();
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            // Kept because PostDraw gets no camera; null until Draw has run once.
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
