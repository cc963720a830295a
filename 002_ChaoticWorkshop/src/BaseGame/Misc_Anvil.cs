/*
 * Implements a heavy metal anvil: a 96 by 48 pixel body with density 10 and no bounce, which plays
 * a metal hit sound on every collision. The hit's pitch follows the current acceleration. Which of
 * four clips plays is picked from the bounce count and the number of entities in the level.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using VerticesEngine;

using VerticesEngine.Graphics;
using VerticesEngine.Audio;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Common;
using VerticesEngine.Utilities;
using FarseerPhysics.Factories;
using FarseerPhysics.Common.Decomposition;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity(
    SandboxName = "Anvil",
    ContentPack = ContentPackType.BaseGame,
    GroupName = ItemTypeGroup.Miscelanous,
    Rect_X = 288,
    Rect_Y = 470,
    Rect_Width = 96,
    Rect_Height = 50
)]
    public class Misc_Anvil : BaseGameSandboxItem
    {
        public Misc_Anvil(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Misc_Anvil, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(96), ConvertUnits.ToSimUnits(48), 10, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            PhysicCollider.OnCollision += OnEntityCollision;
            SetMaterialType(ItemMaterialType.Metal);
        }

        /// <summary>
        /// The start sound is left to the base; any other call plays a hit.
        /// </summary>
        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
            {
                base.PlaySound(PlayStartSound);
            }
            else
            {

                // Pitch is the acceleration length divided by 20, so 10 gives 0.5; volume is fixed
                // at -0.25.
                float pitch = Acceleration.Length() / 20;
                float volume = -0.25f;

                // The sum modulo 4 picks the clip. For example, BounceCount 3 with 6 entities
                // gives 9 % 4 = 1, the first hit; a remainder of 0 falls to the default and plays
                // the fourth.
                switch ((BounceCount + CurrentLevel.Entities.Count) % 4)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, pitch, volume, true);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, pitch, volume, true);
                        break;
                    case 3:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, pitch, volume, true);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, pitch, volume, true);
                        break;
                }
            }
        }

        /// <summary>
        /// Every contact plays a hit, and returning true lets the collision still take place.
        /// </summary>
        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            PlaySound(false);

            return true;
        }
    }
}
