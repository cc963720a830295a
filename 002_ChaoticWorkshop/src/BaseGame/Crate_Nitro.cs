/*
 * Explosive crate that is static and rotation-locked while the level is edited, becomes dynamic
 * when the simulation starts, and explodes on a hard jolt or on overheating. Update counts running
 * updates in i and allows the jolt trigger only once that count passes 30, so the first running
 * updates after becoming dynamic can't set it off. OnSimulationStop restores the static,
 * non-sensor edit state, so each run starts from the same setup.
 */
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics;
using FarseerPhysics.Factories;
using ChaoticWorkshop.SDK;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// A nitro crate.
    /// </summary>
    [vxRegisterAsSandboxEntity("Nitro Crate", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 882, 132, 64, 66)]
    public class Crate_Nitro : ChaoticBaseExplosiveItem
    {
        /// <summary>
        /// Counts updates made while the simulation runs. It is reset to 0 at each simulation start
        /// and compared against 30 in Update.
        /// </summary>
        int i;

        public Crate_Nitro(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            // Static outside the simulation, so it can't fall or be pushed before a run.
            // OnSimulationStart switches it to dynamic.
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = .25f;
            PhysicCollider.FixedRotation = true;

            ScoreColour = Color.Magenta;
            ScoreValue = 250;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;

            // Once broken, returning false disables this contact in Farseer, so the remains stop
            // pushing other bodies. The base handler is skipped in that case.
            if (ItemPhysicalState == ItemPhysicalState.Broken)
                return false;

            // Silent at zero acceleration. Otherwise volume = acceleration / 10, so 5 gives 0.5.
            if (Acceleration.Length() > 0)
            {
                switch (BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit1, Acceleration.Length() / 10);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit2, Acceleration.Length() / 10);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit3, Acceleration.Length() / 10);
                        break;
                }
            }

            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }

        public override void Update()
        {
            base.Update();

            // Only running updates count, so time spent paused or editing doesn't use up the
            // delay.
            if (SimulationStatus == SimulationStatus.Running)
                i++;
            // Explodes only when acceleration exceeds 21, the crate isn't already broken, the
            // simulation is running and more than 30 running updates have passed since the start.
            if (Acceleration.Length() > 21 && ItemPhysicalState != ItemPhysicalState.Broken && SimulationStatus == SimulationStatus.Running && i > 30)
            {
                vxConsole.WriteLine("BOOOM");
                // Turned into a sensor before exploding, so the body stops colliding physically.
                IsSensor = true;
                Explode(this);

            }

            // Writes the crate's position to the screen output on every update.
            vxConsole.WriteToScreen(this, Position);
        }
        /// <summary>
        /// Overheating also explodes the crate, once the base class has handled the event.
        /// </summary>
        protected override void OnMaxTemperatureReached()
        {
            base.OnMaxTemperatureReached();
            vxConsole.WriteLine("OnMaxTemperatureReached");
            Explode(this);
        }

        protected override void OnSimulationStart()
        {
            // The body becomes dynamic and free to rotate before the base start logic runs.
            // Resetting i makes the 30-update delay apply to every run.
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            i = 0;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            // Undoes what OnSimulationStart and an explosion changed: static body, locked rotation
            // and sensor off.
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            IsSensor = false;
            base.OnSimulationStop();
        }
    }
}
