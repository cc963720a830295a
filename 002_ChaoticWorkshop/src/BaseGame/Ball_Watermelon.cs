/*
 * Heavy, low-bounce circular ball that plays impact sounds on collision. The constructor builds
 * its Farseer circle and hooks OnEntityCollision to the body's OnCollision event. Each contact
 * bumps BounceCount, and the remainder of BounceCount divided by 3 chooses which pair of boulder
 * and bowling-ball sounds to play. Both sounds of a pair are scaled by the current acceleration.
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
    /// A watermelon.
    /// </summary>
    [vxRegisterAsSandboxEntity("Watermelon", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 96, 192, 64, 64)]
    public class Ball_Watermelon : BaseGameSandboxItem
    {
        public Ball_Watermelon(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Ball_Watermelon, position, true)
        {
            // Radius 0.75 simulation units and density 5, at the pixel position converted to
            // simulation units. Restitution 0.25 keeps bounces small.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .75f, 5, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Counted on every contact, before the acceleration check.
            BounceCount++;

            // At zero acceleration nothing plays. Otherwise the volume is acceleration / 10, so 7
            // gives 0.7, with no clamp or threshold.
            if (Acceleration.Length() > 0)
            {
                // BounceCount 1 gives set 1, 2 gives set 2, and 3 gives set 3, then the cycle
                // repeats.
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

            // Always accepts the contact so the physics response is applied.
            return true;
        }
    }
}
