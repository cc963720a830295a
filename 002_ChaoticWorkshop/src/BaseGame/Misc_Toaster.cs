/*
 * Runs a static toaster item that, while the simulation is running and the toaster is on, counts
 * updates and on the 100th pops two toasts with a sound. The toasts are held in fields so that
 * OnSimulationStop can dispose them. The counter is reset at both start and stop, so each run pops
 * once.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// The toaster.
    /// </summary>
    [vxRegisterAsSandboxEntity("Toaster", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 896, 272, 64, 48, EntityType.Item)]
    public class Misc_Toaster : BaseGameSandboxItem
    {
        /// <summary>
        /// Counts updates while running and switched on; reset in OnSimulationStart and
        /// OnSimulationStop.
        /// </summary>
        int Count;

        Misc_Toast Toast1;
        Misc_Toast Toast2;


        public Misc_Toaster(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Misc_Toaster, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(48), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            HasOnTexture = true;
        }

        public override void Update()
        {
            base.Update();

            if (SimulationStatus == SimulationStatus.Running)
            {
                if (IsOn)
                {
                    Count++;
                    // Only the exact value 100 spawns toast, and Count keeps climbing past it, so
                    // toast pops once per run.
                    if (Count == 100)
                    {
                        // Offsets are in pixels: a toaster at (200, 300) places its toasts at
                        // (195, 290) and (205, 290).
                        Toast1 = new Misc_Toast(CurrentLevel, Position - ( Vector2.UnitY * 10) -(Vector2.UnitX *5));
                        Toast2 = new Misc_Toast(CurrentLevel, Position - ( Vector2.UnitY * 10)  +( Vector2.UnitX *5));
                        PlaySound(false);
                    }
                }
            }
        }

       
        public override void PlaySound(bool PlayStartSound)
        {
            // Plays the pop on top of whatever the base sound does.
            base.PlaySound(PlayStartSound);
            vxAudioManager.PlaySound(this, BaseGameSoundEffects.ToastPop, 1, 0);
        }

        protected override void OnSimulationStart()
        {
            Count = 0;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            Count = 0;
            // Both toasts are created and cleared together, so checking Toast1 also covers Toast2.
            if (Toast1 != null)
            {
                Toast1.Dispose();
                Toast1 = null;
                Toast2.Dispose();
                Toast2 = null;
            }
            base.OnSimulationStop();
        }

    }
}
