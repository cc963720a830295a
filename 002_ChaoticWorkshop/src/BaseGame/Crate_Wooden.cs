/*
 * Defines a wooden crate that sits as a fixed static block, can catch fire and, when broken, swaps
 * itself for two falling halves. Two collision handlers are attached to the same body,
 * Body_OnCollision first, and each bumps BounceCount. One contact can therefore advance the count
 * by three: once in Body_OnCollision, once in PlaySound and once in OnEntityCollision. Heat and
 * breakage arrive through MaxTemperatureReached and ItemBroken, which the constructor subscribes.
 */
using System;
using System.Linq;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Wooden Crate", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 817, 0, 64, 66)]
    public class Crate_Wooden : BaseGameSandboxItem
    {
        public Crate_Wooden(ChaoticBaseLevelScene level,Vector2 position) : base(level, ItemTypes.Crate_Wooden,position)
        {
            this.SetMaterialType(ItemMaterialType.Wood);
            physicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(64), 1f, ConvertUnits.ToSimUnits(position));
            physicCollider.BodyType = BodyType.Static;
            physicCollider.Restitution = 0.25f;
            physicCollider.FixedRotation = true;
            MaxTemperatureReached += Crate_Wooden_MaxTemperatureReached;
            ItemBroken += Crate_Wooden_ItemBroken;
            physicCollider.OnCollision += Body_OnCollision;
            physicCollider.OnCollision += OnEntityCollision;
        }

        private void Crate_Wooden_MaxTemperatureReached(object sender, EventArgs e)
        {
            // Setting twice the maximum keeps the temperature above the limit while the fire
            // animation plays.
            Temperature = MaxTemperature * 2;
            PlayAnimation(ChaoticCore.Animations.FireAnimation);
        }

        private void Crate_Wooden_ItemBroken(object sender, EventArgs e)
        {
            // The intact crate becomes an invisible sensor rather than being removed, so the two
            // halves take over its look and other items pass through its space.
            IsSensor = true;
            DoDraw = false;
            new Crate_Wooden_Broken(CurrentLevel,Position);
            // The second half sits 2 px left and 16 px up and is turned by pi, so it is upside
            // down. The first half is created without being kept.
            Crate_Wooden_Broken crate_Wooden_BrokenL = new Crate_Wooden_Broken(CurrentLevel,Position - new Vector2(2,16));
            crate_Wooden_BrokenL.Rotation += (float)(Math.PI);
            // Waking every item lets bodies that rested on the crate start moving now that it is a
            // sensor.
            WakeUpAllItems();
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {            
            BounceCount++;
            // Sound plays only for contacts that IsNonSensorCollision accepts, and only once
            // sndfxwait exceeds 150.
            if (IsNonSensorCollision(fixtureB))
            {
                if (Acceleration.Length() > 0 && sndfxwait>150)
                {
                    switch (BounceCount % 3)
                    {
                        case 1: vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit1, Acceleration.Length() / 10, 0); break;
                        case 2: vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit2, Acceleration.Length() / 10, 0); break;
                        default: vxAudioManager.PlaySound(this, BaseGameSoundEffects.WoodenCrateHit3, Acceleration.Length() / 10, 0); break;
                    }
                }
            }

            return true;
        }

        public override void PlaySound(bool PlayStartSound)
        {
            if (PlayStartSound)
            {
                base.PlaySound(PlayStartSound);
            }
            BounceCount++;
            // A start sound uses full volume; any other sound uses acceleration over ten, capped
            // at 1. Either is then multiplied by TransitionAlpha over 5, so acceleration 20 with
            // alpha 1 gives min(2, 1) / 5 = 0.2.
            float volume = ((PlayStartSound) ? 1f : MathHelper.Min(Acceleration.Length() / 10, 1)) * this.CurrentLevel.TransitionAlpha / 5;
            // Adding the entity count varies the pick between crates. Remainders 0 and 3 both fall
            // to Hit3.
            switch ((BounceCount +this.CurrentLevel.Entities.Count)% 4)
            {
                case 1: vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit1,volume, 0); break;
                case 2: vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit2,volume, 0); break;
                default: vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit3, volume, 0); break;
            }
        }

        public virtual bool Body_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            BounceCount++;
            if (Acceleration.Length() > 0)
            {
                PlaySound(false);
            }
            // Once IsFixtureValid passes, the other body's UserData is cast to
            // ChaoticBaseSandboxEntity. A Prjtl_Flr item hitting the crate pushes the crate over
            // its maximum temperature and is itself disposed.
            if (IsFixtureValid(fixtureB)) {
                if (((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemType == ItemTypes.Prjtl_Flr.ToString())
                {
                    Temperature = MaxTemperature * 2;
                    ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).Dispose();
                    
                }
            }
            
            return true;
        }        
    }

    /// <summary>
    /// Is one half of a broken wooden crate: a dynamic sensor body that moves under physics without
    /// pushing other items.
    /// </summary>
    public class Crate_Wooden_Broken : ChaoticParticleBaseClass
    {

        public Crate_Wooden_Broken(ChaoticBaseLevelScene level, Vector2 Position): base(level, new Rectangle(752, 206, 64, 28), 0, false)
        {
            physicCollider = BodyFactory.CreateRectangle(this.PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(20), 1f, ConvertUnits.ToSimUnits(Position));
            physicCollider.BodyType = BodyType.Dynamic;
            IsSensor = true;
            physicCollider.Restitution = 0.25f;
            physicCollider.FixedRotation = false;
        }
        /// <summary>
        /// This value is shared by every broken half and never reset, so each new piece passes the
        /// next value to GetRotatedVector and gets a different push direction. The push is applied
        /// once, scaled by -1000.
        /// </summary>
        static float rotation = 0f;
        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            rotation+= 1f;
            physicCollider.ApplyForce(-GetRotatedVector(rotation)*1000);
        }        
    }
}
