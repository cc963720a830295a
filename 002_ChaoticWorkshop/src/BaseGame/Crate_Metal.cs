/*
 * Defines a heavy metal crate that makes a metallic clang when it is hit during a running
 * simulation. Every collision while the simulation runs adds to BounceCount. A hit on a non-sensor
 * fixture while the crate is accelerating plays one of four hit sounds. The volume comes from
 * acceleration and speed, and the pitch is fixed lower.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using ChaoticWorkshop.SDK;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame {
    [vxRegisterAsSandboxEntity("Metal Crate", ContentPackType.BaseGame, SDK.ItemTypeGroup.BallsAndBoxes, 947, 0, 64, 66, EntityType.Item)]
    public class Crate_Metal : BaseGameSandboxItem {
        public Crate_Metal(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Crate_Metal, position, true) {
            SetMaterialType(ItemMaterialType.Metal);

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            // Setting the mass explicitly after creation replaces the mass that the density would
            // give.
            PhysicCollider.Mass = 10000;
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override void PlaySound(bool PlayStartSound) {
            if (PlayStartSound)
                base.PlaySound(PlayStartSound);
            float pitch = -0.25f;
            float val = Acceleration.Length();
            // The volume is capped at 0.25: an acceleration of 50 gives 0.2, and 100 or more gives
            // 0.25.
            float volume = MathHelper.Min(val / 250, 0.25f);

            // The speed factor is clamped to 0 to 1. Below 0.25, which is a speed under 2.5, no
            // sound plays. A speed of 5 gives 0.5, which halves the volume.
            float absVelocity = MathHelper.Clamp(Velocity.Length() / 10, 0, 1);
            if (absVelocity < 0.25f)
                return;

            volume *= absVelocity;
            // A sound also needs an acceleration above 30. Adding the entity count to BounceCount
            // varies which of the four clips plays.
            if (val > 30) // Create sound
                switch ((BounceCount + CurrentLevel.Entities.Count) % 4) {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, volume, pitch);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, volume, pitch);
                        break;
                    case 3:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, volume, pitch);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, volume, pitch);
                        break;
                }
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact) {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running) {
                Body B = fixtureB.Body;

                ChaoticBaseSandboxEntity Item2 = ChaoticBaseSandboxEntity.GetItem(B);

                // The count goes up before the sensor check, so sensor contacts also count as
                // bounces.
                BounceCount++;

                if (IsNonSensorCollision(fixtureB)) {
                    if (Acceleration.Length() > 0)
                        PlaySound(false);
                }
            }
            // Returning true keeps the contact active.
            return true;
        }
    }
}
