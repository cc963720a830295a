/*
 * Small, bouncy circular ball that plays impact sounds on collision. The constructor creates its
 * Farseer circle and subscribes OnEntityCollision to the body's OnCollision event. Each contact
 * increments BounceCount, which selects one of three boulder and bowling-ball sound pairs. Both
 * sounds of a pair use a volume derived from the item's acceleration.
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
    /// An orange.
    /// </summary>
    [vxRegisterAsSandboxEntity("Orange", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 0, 96, 32, 32)]
    public class Ball_Orange : BaseGameSandboxItem
    {
        public Ball_Orange(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Ball_Orange, position, true)
        {
            // Radius 0.75 / 2 = 0.375 simulation units and density 1. Restitution 0.65 makes it
            // bouncier than the boulder and watermelon, which use 0.25.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, .75f / 2, 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = .65f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;

            // Any nonzero acceleration plays a sound, with no minimum and no clamp. The volume is
            // acceleration / 10, so an acceleration of 4 gives 0.4.
            if (Acceleration.Length() > 0)
            {
                // A remainder of 1 picks set 1, 2 picks set 2, and 0 picks set 3, cycling as
                // BounceCount grows.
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
            // True keeps the contact active, so the physical bounce still happens.
            return true;
        }
    }
}
