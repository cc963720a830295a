/*
 * Heavy circular ball that plays layered impact sounds when it hits things. The constructor builds
 * a Farseer circle and subscribes OnEntityCollision to the body's OnCollision event. Each contact
 * increments BounceCount, which picks one of three boulder and bowling-ball sound pairs. Contacts
 * at low speed stay silent.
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
    /// A boulder.
    /// </summary>
    [vxRegisterAsSandboxEntity("Boulder", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 96, 0, 96, 96)]
    public class Ball_Boulder : BaseGameSandboxItem
    {
        public Ball_Boulder(vxGameplayScene2D level, Vector2 position) : base(level, ItemTypes.Ball_Boulder, position, true)
        {
            // Circle of radius 0.75 × 1.5 = 1.125 simulation units and density 5, placed at the
            // item's pixel position converted to simulation units.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .75f * 1.5f, 1 * 5, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Incremented before any check, so silent contacts also move the sound rotation
            // forward.
            BounceCount++;

            if (Acceleration.Length() > 0)
            {

                // Volume is speed divided by 10, clamped to 0..1. A speed of 3 gives 0.3, and a
                // speed of 15 gives 1.
                var vol = MathHelper.Clamp(Velocity.Length() / 10, 0, 1);

                // Speeds below 2.5 give a volume under 0.25 and play nothing, but the contact is
                // still accepted.
                if(vol < 0.25f)
                {
                    return true;
                }

                // BounceCount 1, 4, 7 play set 1, and 2, 5, 8 play set 2. Multiples of 3 play set
                // 3. The bowling-ball layer is passed volume 1 in every branch.
                switch (BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, vol);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, 1);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit2, vol);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, 1);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit3, vol);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, 1);
                        break;
                }
            }

            // Returning true keeps the contact, so Farseer still resolves the collision.
            return true;
        }
    }
}
