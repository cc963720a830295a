/*
 * Defines a sandbox ball with a small circular physics body that bounces with restitution 0.65. On
 * each contact it plays one of three hit sounds in rotation, louder the higher its acceleration.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Base Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 0, 32, 32, 32, EntityType.Generic)]
    public class Ball_Baseball : BaseGameSandboxItem
    {
        public Ball_Baseball(vxGameplayScene2D level, Vector2 position) : base(level, ItemTypes.Ball_Baseball, position, true)
        {
            // The radius is 0.375 simulation units and the density is 1. The item's display-unit
            // position is converted to simulation units.
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation, 0.375f, 1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // BounceCount goes up on every contact, even a silent one. Its value modulo 3 picks
            // the sound: 1 gives Hit1, 2 gives Hit2 and 3 gives Hit3, then 4 goes back to Hit1.
            // Volume is acceleration length divided by 10, so a length of 5 gives 0.5. When the
            // acceleration is zero, no sound plays.
            BounceCount += 1;
            float vol = Acceleration.Length()/10f;
            if ((Acceleration.Length() > 0) && (BounceCount % 3 == 1))
                vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, vol);
            else if ((Acceleration.Length() > 0) && (BounceCount % 3 == 2))
                vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, vol);
            else if (Acceleration.Length() > 0)
                vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, vol);
            // Returning true keeps the contact, so Farseer still resolves the collision.
            return true;
        }
    }
}
