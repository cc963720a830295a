/*
 * Defines a heavy, low-bounce sandbox ball that takes a seeded random tint when it is created and
 * plays one of three hit sounds on each contact. The constructor builds a Farseer circle body and
 * hooks the collision handler to it. The handler picks the sound from the running bounce count.
 */
using System;
using ChaoticWorkshop.SDK;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Bowling Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 32, 0, 64, 64)]
    public class Ball_BowlingBall : BaseGameSandboxItem
    {
        public Ball_BowlingBall(vxGameplayScene2D level, Vector2 position) : base(level, ItemTypes.Ball_BowlingBall, position, true)
        {
            this.Colors = new Color[] { Color.Red * 1.25f, Color.Blue * 1.25f, Color.Lime, Color.Orange * 1.25f, Color.Purple, Color.HotPink };
            this.physicCollider = BodyFactory.CreateCircle(this.PhysicsSimulation, 0.75f, 5f, ConvertUnits.ToSimUnits(this.Position), null);
            this.physicCollider.Restitution = 0.25f;
            // The seed is the level's item count plus the level number, so the same placement
            // order on the same level gives the same colour. Next(0, Length) returns an index from
            // 0 to 5.
            this.DisplayColor = this.Colors[new Random(CurrentLevel.SandboxItems.Count + CurrentLevel.LevelNumber).Next(0, this.Colors.Length)];
            this.physicCollider.OnCollision += this.OnEntityCollision;
        }

        private Color[] Colors;

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            this.BounceCount = this.BounceCount + 1;
            if (this.Acceleration.Length() > 0.0f)
            {
                // Counts 1, 2, 3 and 4 map to Hit1, Hit2, Hit3 and Hit1, since 3 % 3 is 0 and
                // falls to the default. Volume is the acceleration length over ten, so a length of
                // 5 gives 0.5.
                switch (this.BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit1, this.Acceleration.Length() / 10f, 0.0f, true);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit2, this.Acceleration.Length() / 10f, 0.0f, true);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.BowlingBallHit3, this.Acceleration.Length() / 10f, 0.0f, true);
                        break;
                }
            }
            // Returning true keeps the Farseer contact, so the ball still collides physically.
            return true;
        }
    }
}
