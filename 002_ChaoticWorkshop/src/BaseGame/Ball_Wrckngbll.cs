/*
 * Heavy circular ball, sized like the boulder, that plays impact sounds on collision. The
 * constructor creates a Farseer circle and subscribes OnEntityCollision to its OnCollision event.
 * Every contact increments BounceCount, which rotates through three boulder and bowling-ball sound
 * pairs. Both sounds play at a volume taken from the current acceleration.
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
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.BaseGame

{
    /// <summary>
    /// A wrecking ball.
    /// </summary>
    [vxRegisterAsSandboxEntity("Wrecking Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 1057, 633, 72, 96)]
    public class Ball_Wrckngbll : BaseGameSandboxItem
    {
        public Ball_Wrckngbll(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Ball_Wrckngbll, position, true)
        {
            // Radius 0.75 × 1.5 = 1.125 simulation units and density 1 × 5 = 5, at the pixel
            // position converted to simulation units.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .75f * 1.5f, 1 * 5, ConvertUnits.ToSimUnits(Position));
            
            // Low restitution gives the heavy ball only small rebounds.
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;

            // No sound at zero acceleration. Otherwise volume = acceleration / 10, so 12 gives
            // 1.2, since nothing clamps it here.
            if (Acceleration.Length() > 0)
            {
                // Remainder 1 plays set 1, remainder 2 plays set 2, and remainder 0 plays set 3.
                switch (BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, Acceleration.Length() / 10);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, Acceleration.Length() / 10);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit2, Acceleration.Length() / 10);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, Acceleration.Length() / 10);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit3, Acceleration.Length() / 10);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, Acceleration.Length() / 10);
                        break;
                }
            }

            // True keeps the contact, so the collision is still resolved physically.
            return true;
        }
    }
}
