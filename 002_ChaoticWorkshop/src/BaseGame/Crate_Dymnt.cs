/*
 * Square explosive crate that plays wooden-crate hit sounds and passes every contact on to the
 * explosive base class. The constructor builds a 64×64-pixel body, sets the score reward and
 * subscribes to MaxTemperatureReached. When that event fires, its handler raises Temperature to
 * twice the maximum. The hit sound is chosen from BounceCount modulo 3.
 */
using System;
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics;
using FarseerPhysics.Factories;
using ChaoticWorkshop.SDK;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.BaseGame

{
    /// <summary>
    /// A TNT crate.
    /// </summary>
    [vxRegisterAsSandboxEntity("TNT Crate", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 882, 0, 64, 66)]
    public class Crate_Dymnt : ChaoticBaseExplosiveItem
    {
        public Crate_Dymnt(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {
            // 64 pixels per side converted to simulation units, with density 1.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = .25f;
            PhysicCollider.OnCollision += OnEntityCollision;

            ScoreColour = Color.OrangeRed;
            // Score worth 125, paired with an orange-red ScoreColour.
            ScoreValue = 125;
            MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
        }

        /// <summary>
        /// Sets Temperature to double MaxTemperature whenever the event fires. For example, a
        /// maximum of 100 becomes 200.
        /// </summary>
        private void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e)
        {
            Temperature = MaxTemperature * 2;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;

            // Silent at zero acceleration. Otherwise volume = acceleration / 10, so 6 gives 0.6.
            if (Acceleration.Length() > 0)
            {
                // Remainder 1 plays hit 1, remainder 2 plays hit 2, and remainder 0 plays hit 3.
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

            // The explosive base class's handler runs after the sound, and its return value
            // decides whether the contact stands.
            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }
    }
}
