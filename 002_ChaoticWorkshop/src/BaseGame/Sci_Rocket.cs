/*
 * Defines a rocket that, when switched on during a running simulation, launches a separate
 * thrusting rocket body from its own position and rotation. Sci_Rocket keeps EnginesOn so it fires
 * only once per run. OnSimulationStop clears that flag and IsOn, ready for the next run.
 * Prjtl_Rocket pushes itself along its own axis for its first 500 updates, trailing smoke, and as
 * a particle it disposes itself once the simulation is not running.
 */
using System;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Rocket", ContentPackType.BaseGame, ItemTypeGroup.Science, 800, 768, 112, 128)]
    public class Sci_Rocket: BaseGameSandboxItem
    {
        private bool enginesOn = false;

        public bool EnginesOn { get => enginesOn; set => enginesOn = value; }

        public Sci_Rocket(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Sci_Rocket, position, false)
        {
            Width = 110;
            Height = 128;
            HasOnTexture = true;
            OnSourceRectangle = new Rectangle(914, 768, 110, 128);
            physicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 10f, ConvertUnits.ToSimUnits(Position));
            physicCollider.Restitution = 0.25f;
            SetInitialSensorState(true);
            IsElectricItem = true;
        }

        public override void TurnOn()
        {
            base.TurnOn();
            // Only the first TurnOn during a running simulation does more than base.TurnOn; later
            // calls find EnginesOn already set.
            if (!EnginesOn)
            {
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
                {
                    EnginesOn = true;
                    if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
                    {
                        IsOn = true;
                        (new Prjtl_Rocket(CurrentLevel, PhysicsSimulation, Position)).Rotation = Rotation;
                    }
                }
            }
        }

        public override void DrawDiagramVersion()
        {
            base.DrawDiagramVersion();
        }

        protected override void OnSimulationStop()
        {
            EnginesOn = false;
            IsOn = false;
            // The body goes back to static when the run stops, before the base handler runs.
            physicCollider.BodyType = BodyType.Static;
            base.OnSimulationStop();
        }
    }

    /// <summary>
    /// Is the launched body. It lasts beyond a run only when built through the four-argument
    /// constructor with isParticle false.
    /// </summary>
    public class Prjtl_Rocket : BaseGameSandboxItem
    {
        private int count = 0;

        public Prjtl_Rocket(ChaoticBaseLevelScene level, World world, Vector2 position) : this(level, world, position, true)
        {
        }

        private bool isParticle = true;
        private int off = 1;

        public Prjtl_Rocket(ChaoticBaseLevelScene level, World world, Vector2 position,bool isParticle) : base(level, ItemTypes.Sci_Rocket_Particle, position, true)
        {
            this.isParticle = isParticle;
            // The body is constructed as Sci_Rocket_Particle, but its item type is then set to
            // Sci_Rocket's string.
            this.SetItemTypeSilently(ItemTypes.Sci_Rocket.ToString());
            physicCollider = BodyFactory.CreateRectangle(world, ConvertUnits.ToSimUnits(46), ConvertUnits.ToSimUnits(72), 10, ConvertUnits.ToSimUnits(Position));
            physicCollider.BodyType = BodyType.Dynamic;
            physicCollider.UserData = this;
            physicCollider.FixedRotation = false;
            physicCollider.Restitution = 0.05f;
            DiaSourceRectangle = Rectangle.Empty;
            // It starts in the running state with a normal selection state, because TurnOn creates
            // it only mid-run.
            this.SimulationStatus = SimulationStatus.Running;
            this.SelectionState = vxSelectionState.Normal;
            DiaAlphaReq = 0f;
            DiaAlpha = 0f;
        }

        public override void Update()
        {
            if (count < 500)
            {
                if (this.CurrentLevel.SimulationStatus == SimulationStatus.Running)
                {
                    // Force is (sin r, -cos r) × 3500 for body rotation r. At r = 0 it is (0,
                    // -3500), along the body's negative y axis, and it turns with the body.
                    physicCollider.ApplyForce(new Vector2((float)-Math.Sin(physicCollider.Rotation), (float)Math.Cos(physicCollider.Rotation)) * (-3500));
                }
                // The counter advances whether or not force was applied, so thrust is limited to
                // the first 500 updates.
                count++;
                // Every fifth update spawns smoke, giving at most 100 puffs over the 500 updates.
                if (count % 5 == 0)
                {
                    off *= -1;
                    CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.Smoke, this);
                }
            }
            // This disposal check runs on every update, not only at stop, and before base.Update.
            if (this.CurrentLevel.SimulationStatus != SimulationStatus.Running && isParticle)
            {
                this.MarkForDisposal();
            }
            base.Update();
        }

        protected override void OnSimulationStop()
        {
            physicCollider.BodyType = BodyType.Static;
            base.OnSimulationStop();
            if (isParticle)
            {
                this.MarkForDisposal();
            }
        }
    }
}
