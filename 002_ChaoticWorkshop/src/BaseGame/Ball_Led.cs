/*
 * Defines a small metal ball for the sandbox that plays a pair of impact sounds when it hits
 * things. The constructor builds a circular physics body, sets how bouncy it is, attaches the
 * collision handler and sets the material to metal. On every contact the handler adds one to the
 * bounce counter. If the ball is accelerating, it uses that counter to pick one of three sound
 * pairs, and the volume grows with the acceleration.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Particles;
using VerticesEngine.Utilities;
using Vector2 = Microsoft.Xna.Framework.Vector2;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Led Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 1012, 64, 32, 32)]
    public class Ball_Led : BaseGameSandboxItem
    {
        public Ball_Led(ChaoticBaseLevelScene level, Vector2 position)
            : base(level, ItemTypes.Ball_Led, position, true)
        {
            // The radius is (32 / 2) - 4 = 12 pixels, turned into simulation units, so the body is
            // slightly smaller than its 32-pixel icon. The density of 100 makes the ball heavy.
            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits((32 / 2) - 4), 100f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.15f;
            PhysicCollider.OnCollision += OnEntityCollision;
            SetMaterialType(ItemMaterialType.Metal);
        }

        /// <summary>
        /// A contact with zero acceleration still adds to the counter, which moves the sound cycle
        /// on, but plays nothing.
        /// </summary>
        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;
            
            if (Acceleration.Length() > 0)
            {
                // The counter picks the sound set. Counts 1, 2, 3 and 4 give remainders 1, 2, 0
                // and 1, so they play sets 1, 2, 3 and then 1 again.
                switch (BounceCount % 3)
                {
                    case 1:
                        // The volume is the acceleration length divided by 10 and has no cap here.
                        // For example, a length of 5 gives 0.5 and a length of 20 gives 2.
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit1, Acceleration.Length() / 10f);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, Acceleration.Length() / 10f);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit2, Acceleration.Length() / 10f);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, Acceleration.Length() / 10f);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BoulderHit3, Acceleration.Length() / 10f);
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, Acceleration.Length() / 10f);
                        break;
                }
            }
            // Returning true lets the physics engine go ahead with the contact.
            return true;
        }
    }

}
