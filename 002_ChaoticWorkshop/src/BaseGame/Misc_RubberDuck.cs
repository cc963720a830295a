/*
 * Makes a rubber duck as a round body that squeaks on collision. Every collision calls PlaySound,
 * which acts only when sndfxwait is above 25 or a start sound is asked for. It then cycles through
 * four squeak sounds, with the volume taken from the duck's acceleration.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntityAttribute("Rubber Duck", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 698, 368, 64, 64)]
    public class Misc_RubberDuck : BaseGameSandboxItem
    {
        /// <summary>
        /// Counts squeak attempts; its value modulo 4 picks the sound.
        /// </summary>
        int cnt;
        public Misc_RubberDuck(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Misc_RubberDuck, position, true)
        {
            // The arguments are radius 1 and density 7.5 in simulation units; only the position is
            // converted from pixels.
            PhysicCollider = BodyFactory.CreateCircle(
                        PhysicsSimulation,
                        1f,
                        7.5f,
                        ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.25f;
            PhysicCollider.OnCollision += CharacterOnCollision;
        }

        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            PlaySound(false);
            return true;
        }

        public override void PlaySound(bool PlayStartSound)
        {
            base.PlaySound(PlayStartSound);
            if (sndfxwait > 25 | PlayStartSound)
            {
                cnt++;
                int i = cnt % 4;
                // Resetting sndfxwait here spaces squeaks out, because the next one must wait
                // until the value is above 25 again.
                sndfxwait = 0;

                // Volume is acceleration length over 20, so 10 gives 0.5. At zero acceleration
                // nothing plays, but cnt and sndfxwait have already changed.
                float p = (Acceleration.Length() / 20.0f);

                if (p > 0.0f)
                {
                    // Remainders 1, 2 and 3 pick squeaks 1 to 3, and 0 picks squeak 4, so
                    // successive squeaks go 1, 2, 3, 4.
                    switch (i)
                    {
                        case 1:
                            vxAudioManager.PlaySound(this, BaseGameSoundEffects.RubberDuckSqueek1, p, 0.25f);
                            break;
                        case 2:
                            vxAudioManager.PlaySound(this, BaseGameSoundEffects.RubberDuckSqueek2, p, 0.25f);
                            break;
                        case 3:
                            vxAudioManager.PlaySound(this, BaseGameSoundEffects.RubberDuckSqueek3, p, 0.25f);
                            break;

                        default:
                            vxAudioManager.PlaySound(this, BaseGameSoundEffects.RubberDuckSqueek4, p, 0.25f);
                            break;
                    }
                }
            }
        }
    }
}
