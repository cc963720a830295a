/*
 * Defines a very heavy kitchen-sink item with a 70 by 48 pixel box body that plays one of three
 * impact sounds each time it collides.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using VerticesEngine;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Kitchen Sink", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 480, 912, 70, 50)]
    public class Misc_KtchnSnk : BaseGameSandboxItem
    {
        public Misc_KtchnSnk(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Misc_KtchnSnk, position, true)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(70),
                FarseerPhysics.ConvertUnits.ToSimUnits(48),
                1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            // A mass of 10000 makes the sink hard for other items to move.
            PhysicCollider.Mass = 10000;

            PhysicCollider.Restitution = 0.25f;

            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // The counter advances on every contact, even when no sound plays.
            BounceCount++;

            // Play the Sound
            if (Acceleration.Length() > 0)
            {
                // The sounds rotate by count: 1 gives Hit1, 2 gives Hit2, 3 gives Hit3 through the
                // default branch, and 4 goes back to Hit1.
                switch (BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, Acceleration.Length() / 10);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, Acceleration.Length() / 10);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, Acceleration.Length() / 10);
                        break;
                }
            }

            return true;
        }
    }
}
