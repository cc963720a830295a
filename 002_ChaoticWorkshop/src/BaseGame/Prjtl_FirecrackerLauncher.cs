/*
 * Launcher that fires a single Prjtl_Firecracker_Particle per simulation run. TurnOn lights it
 * only when it is not already lit and the simulation is running, and spawns the firecracker at the
 * launcher's position and rotation. Reaching maximum temperature also calls TurnOn, so heat can
 * light it. OnSimulationStop clears the lit state so it can fire again on the next run.
 */
using VerticesEngine;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Contacts;
using VerticesEngine.Input;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Graphics.Animation;
using VerticesEngine.Graphics;
using FarseerPhysics.Dynamics;
using VerticesEngine.Audio;
using Microsoft.Xna.Framework.Audio;
using VerticesEngine.Particles;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Diagnostics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Firecracker", ContentPackType.BaseGame, ItemTypeGroup.Projectile, 64 * 17 + 55, 64 * 17 + 51, 48, 152)]
    public class Prjtl_FirecrackerLauncher : BaseGameSandboxItem
    {
        bool _isLit = false;

        /// <summary>
        /// Guards TurnOn so that only one firecracker launches per run.
        /// </summary>
        public bool IsLIt { get => _isLit; set => _isLit = value; }
        
        public Prjtl_FirecrackerLauncher(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Prjtl_FirecrackerLauncher, position, false)
        {
            // Collider size in display units, converted to simulation units below.
            Width = 110;
            Height = 128;

            HasOnTexture = true;

            OnSourceRectangle = new Rectangle(64 * 18 + 39, 64 * 17 + 51, 48, 152);

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 10f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            SetInitialSensorState(true);

            // Starts tilted by PiOver2/2, that is a quarter pi or 45 degrees.
            Rotation = MathHelper.PiOver2/2;
        }

        public override void TurnOn()
        {
            base.TurnOn();
            // Turning on while editing, or a second time in the same run, does nothing beyond
            // base.TurnOn.
            if (!IsLIt && CurrentLevel.SimulationStatus == SimulationStatus.Running)
            {
                IsLIt = true;
                IsOn = true;
                var particle = new Prjtl_Firecracker_Particle(CurrentLevel, Position);
                // Copies the launcher's tilt, since the firecracker's thrust follows its own
                // rotation.
                particle.Rotation = Rotation;
            }
        }

        protected override void OnSimulationStop()
        {
            IsLIt = false;
            IsOn = false;
            // Restores a static body before the base stop logic runs.
            PhysicCollider.BodyType = BodyType.Static;
            base.OnSimulationStop();
        }

        protected override void OnMaxTemperatureReached()
        {
            base.OnMaxTemperatureReached();
            // Heat lights the launcher through the same one-shot path.
            TurnOn();
        }
    }
}
