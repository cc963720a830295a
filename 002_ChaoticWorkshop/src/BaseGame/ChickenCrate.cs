/*
 * Defines a wooden chicken crate and the two pieces it leaves behind when it breaks. Collisions
 * play cluck or squawk calls and wooden hit sounds. A fire projectile that hits the crate sets it
 * alight, and reaching its maximum temperature starts a fire animation. When the crate breaks it
 * stays in the scene as an invisible sensor and spawns a broken-plank particle and a round roast
 * particle. Each particle adds itself to the scene's entities and disposes itself when the
 * simulation stops.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using ChaoticWorkshop.SDK;
using VerticesEngine;
using System;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame {
    [vxRegisterAsSandboxEntity("Chicken Crate", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 752, 0, 64, 66, EntityType.Item)]
    public class Crate_Chkn : BaseGameSandboxItem {
        public Crate_Chkn(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Crate_Chkn, position, true) {
            SetMaterialType(ItemMaterialType.Wood);

            // The 64 by 64 pixel size and the spawn position are converted to simulation units,
            // and the density is 1.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = .25f;

            MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
            ItemBroken += Crate_Wooden_ItemBroken;
            PhysicCollider.OnCollision += Body_OnCollision;
        }

        private void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e) {
            // The temperature is pushed to twice the maximum, so the crate stays well above the
            // threshold while the fire animation plays.
            Temperature = MaxTemperature * 2;
            PlayAnimation(SDK.ChaoticCore.Animations.FireAnimation);
        }

        private void Crate_Wooden_ItemBroken(object sender, EventArgs e) {
            // The crate is not removed; as a hidden sensor it no longer blocks other bodies. The
            // two particles are not stored because their constructors add them to Scene.Entities
            // themselves.
            IsSensor = true;
            DoDraw = false;
            new Crate_Chkn_Broken(CurrentLevel, Position);
            new Crate_Chkn_Roast(CurrentLevel, Position);
            WakeUpAllItems();
        }

        public override void PlaySound(bool PlayStartSound) {
            if (PlayStartSound)
                base.PlaySound(PlayStartSound);
            // The choice depends on how many entities are in the level: with 9 entities it
            // squawks, with 10 it clucks.
            if (CurrentLevel.Entities.Count % 3 == 0)
                vxAudioManager.PlaySound(this, BaseGameSoundEffects.ChickenSquak);
            else
                vxAudioManager.PlaySound(this, BaseGameSoundEffects.ChickenCluck);
        }

        /// <summary>
        /// Counts the collisions that produced a chicken sound, so that every third one is a
        /// squawk.
        /// </summary>
        int cnt;

        public virtual bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact) {
            // A chicken or crate sound needs the crate to be accelerating and to have moved more
            // than 1 unit since its previous position.
            var diffP = (Position - PreviousPosition).Length();
            if (Acceleration.Length() > 0 && diffP > 1) {
                // The sound is throttled: once a call plays, sndfxwait goes back to 0 and must
                // climb past 100 before the next call.
                if (sndfxwait > 100) {
                    cnt++;
                    // Call number 1 clucks, 2 clucks, 3 squawks, and then the pattern repeats.
                    int v = (cnt % 3);
                    sndfxwait = 0;
                    if (v == 0)
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.ChickenSquak, Acceleration.Length() / 10);
                    else
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.ChickenCluck, Acceleration.Length() / 10);
                }

                // BounceCount is read but not changed here. A remainder of 1 gives Hit1, 2 gives
                // Hit2, and 0 gives Hit3.
                switch (BounceCount % 3) {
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

            // The cast assumes a valid fixture's body UserData is a ChaoticBaseSandboxEntity. A
            // projectile of type Prjtl_Flr ignites the crate and is then disposed.
            if (IsFixtureValid(fixtureB))
                if (((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemType == ItemTypes.Prjtl_Flr.ToString()) {
                    Temperature = MaxTemperature * 2;
                    ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).Dispose();
                }

            return true;
        }
    }

    public class Crate_Chkn_Broken : ChaoticParticleBaseClass {
        /// <summary>
        /// The source rectangle height works out to 7*1*64/16 = 28 pixels, while the collider is 64
        /// by 10.
        /// </summary>
        public Crate_Chkn_Broken(ChaoticBaseLevelScene level, Vector2 position) : base(level, new Rectangle(752, 206, 64, 7 * 1 * 64 / 16), 0, true) {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(10), 1, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = .25f;
            PhysicCollider.FixedRotation = false;

            Scene.Entities.Add(this);
        }

        public override void StopSimulation() {
            base.StopSimulation();
            // Disposing on stop means the fragments last for a single simulation run.
            Dispose();
        }
        public override void Dispose() {
            Scene.Entities.Remove(this);
            base.Dispose();
        }

    }

    public class Crate_Chkn_Roast : ChaoticParticleBaseClass {
        public Crate_Chkn_Roast(ChaoticBaseLevelScene level, Vector2 position) : base(level, new Rectangle(896, 384, 64, 48), 0, true) {
            // The circle has a radius of 0.5 simulation units and a density of 1.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .5f, 1, ConvertUnits.ToSimUnits(position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = .25f;
            PhysicCollider.FixedRotation = false;

            Scene.Entities.Add(this);
        }

        public override void StopSimulation() {
            base.StopSimulation();
            Dispose();
        }
        public override void Dispose() {
            Scene.Entities.Remove(this);
            base.Dispose();
        }

    }

}
