/*
 * Pool ball sandbox item. It is a circular Farseer body (radius 0.375 sim units, 25 vertices) with
 * restitution 0.75 and a metal material, tinted with one color from a fixed eight-entry palette.
 * Each collision raises a bounce counter. While the ball has any acceleration, it also plays a
 * pair of hit sounds chosen by that counter.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Pool Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 1012, 64, 32, 32, EntityType.PlayerGame)]
    public class Ball_Pool : BaseGameSandboxItem
    {
        public Ball_Pool(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Ball_Led, position, true)
        {
            Colors = new Color[] { Color.Red * 1.25f, Color.DeepSkyBlue * 1.25f, Color.Lime, Color.Purple, Color.DeepPink, Color.Orange, Color.MediumPurple, Color.Black };

            PhysicCollider = BodyFactory.CreateCircle(PhysicsSimulation, 0.375f, 25, ConvertUnits.ToSimUnits(Position));
            // The seed is the level's current item count, so the color depends only on how many
            // items exist when the ball is created. Two balls made at the same count get the same
            // color.
            Random Rnd = new Random(CurrentLevel.SandboxItems.Count);
            // Next(0, Length) yields 0 to 7 here, so every palette entry can be picked, including
            // Black.
            DisplayColor = Colors[Rnd.Next(0, Colors.Length)];
            PhysicCollider.Restitution = 0.75f;
            PhysicCollider.OnCollision += OnEntityCollision;
            SetMaterialType(ItemMaterialType.Metal);
        }

        Color[] Colors;

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;

            // A zero-length acceleration plays no sound, though the bounce is still counted.
            if (Acceleration.Length() > 0)
            {
                // Cycles through three sound pairs. BounceCount 1 plays pair 1, 2 plays pair 2,
                // and 3 gives remainder 0 and falls to the default pair 3; 4 starts over.
                switch (BounceCount % 3)
                {
                    case 1:
                        // The third argument grows with acceleration; a length of 5 passes 0.5.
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

            // Returning true keeps the contact, so the physics still resolves the bounce.
            return true;
        }
    }
}
