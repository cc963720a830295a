/*
 * Metal explosive barrel that plays one of four metal-crate hit sounds on each contact while it is
 * intact. It then hands the collision to the explosive base class. Its mass is set directly after
 * the body is created. The sound index combines the bounce count with the number of entities in
 * the level.
 */
using System;
using System.Linq;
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
    /// A red explosive barrel.
    /// </summary>
    [vxRegisterAsSandboxEntity("Red Barrel", ContentPackType.BaseGame, ItemTypeGroup.Explosives, 768, 400, 48, 74)]
    public class Exp_RedBarrel : ChaoticBaseExplosiveItem
    {
        public Exp_RedBarrel(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, true)
        {
            // Marks the barrel as metal before its physics body is built.
            SetMaterialType(ItemMaterialType.Metal);

            // 48×72 pixels converted to simulation units. The Mass assignment below replaces the
            // mass that density 1 would give.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(48), ConvertUnits.ToSimUnits(72), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Mass = 12;
            PhysicCollider.Restitution = .25f;
            PhysicCollider.OnCollision += OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // Broken barrels make no sound and don't advance BounceCount, but the base handler
            // still runs.
            if (ItemPhysicalState != ItemPhysicalState.Broken)
            {
                BounceCount++;

                // Half as loud per unit of acceleration as the crates, so an acceleration of 10
                // gives 0.5.
                var vol = Acceleration.Length() / 20;
                var panrate = -1f;

                // Example: BounceCount 3 with 6 entities gives 9 % 4 = 1, which plays
                // MetalCrateHit1. A remainder of 0 plays MetalCrateHit4.
                switch ((BounceCount + CurrentLevel.Entities.Count) % 4)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit1, vol, panrate);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit2, vol, panrate);
                        break;
                    case 3:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit3, vol, panrate);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.MetalCrateHit4, vol, panrate);
                        break;
                }
            }

            // The base class's result decides whether Farseer keeps the contact.
            return base.OnEntityCollision(fixtureA, fixtureB, contact);
        }
    }
}
