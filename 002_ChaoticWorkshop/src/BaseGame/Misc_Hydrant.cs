/*
 * Defines a sandbox hydrant: a 44 by 64 pixel rectangle body with no bounce. Every contact plays
 * one of four metal hit sounds, with loudness set by the hydrant's current acceleration.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Dynamics;
using VerticesEngine.Utilities;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Audio;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics;
using VerticesEngine.Input;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Hydrant", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, textureX: 833, textureY: 304, width: 64, height: 64)]
    public class Misc_Hydrant : BaseGameSandboxItem
    {
        public Misc_Hydrant(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Misc_Hydrant, position, true)
        {
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(44), ConvertUnits.ToSimUnits(64), 1f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            PhysicCollider.OnCollision += new FarseerPhysics.Dynamics.OnCollisionEventHandler(OnEntityCollision);
        }
        public override void PlaySound(bool PlayStartSound)
        {
            // A start sound is left entirely to the base implementation.
            if (PlayStartSound)
            {
                base.PlaySound(PlayStartSound);
                return;
            }

            // Volume scales with acceleration magnitude, e.g. a length of 10 gives 0.5; zero
            // acceleration plays nothing because of the check below.
            float vol = (Acceleration.Length() / 20);
            float pitch = 0.25f;

            if (vol > 0)
                switch ((BounceCount + CurrentLevel.Entities.Count) % 4)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, vol, pitch);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, vol, pitch);
                        break;
                    case 3:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, vol, pitch);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, vol, pitch);
                        break;
                }
        }
        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Runs on every contact, and returning true keeps the collision active.
            PlaySound(false);
            return true;
        }
    }
}
