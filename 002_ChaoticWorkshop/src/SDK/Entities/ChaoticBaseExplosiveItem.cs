/*
 * Explodes when switched on, after burning past a timer, or after a countdown started by a nearby
 * blast, then breaks or chain-triggers other sandbox items within its radius and pushes items
 * within a wider radius outward. Heat and hits from "Prjtl_Flr" items put it in the OnFire state,
 * which Update turns into an explosion once TimeOnFire passes TimerToExplode. DelayExplode instead
 * queues a DelayedExp that Update counts down. OnItemExplode does the blast once per run and marks
 * the item Broken, after which DrawDistoriton grows a fading distortion sprite. OnSimulationStop
 * clears the fire time, the pending countdown and the sensor flag so the next run starts fresh.
 */
using System;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK.Audio;

namespace ChaoticWorkshop.SDK.Entities
{
    public class ChaoticBaseExplosiveItem : ChaoticBaseSandboxEntity
    {
        #region Private Member Variables

        /// <summary>
        /// Grows by a fixed 0.0167 on each Update while the item is OnFire and is compared against
        /// TimerToExplode.
        /// </summary>
        public float TimeOnFire;
        /// <summary>
        /// Distance within which other items are broken or set to explode; the constructor sets it
        /// to 150, below the default EffectiveRadius of 200.
        /// </summary>
        public int ExplosiveRadius;
        /// <summary>
        /// Current scale of the distortion sprite, grown on each DrawDistoriton call toward
        /// reqExplodeSize.
        /// </summary>
        private float explodeSize;
        /// <summary>
        /// Explosion waiting to go off; null when none is queued.
        /// </summary>
        private DelayedExp delayedExp;

        /// <summary>
        /// When true, Draw keeps drawing the normal sprite after the item is Broken.
        /// </summary>
        protected bool IsDrawnWhenBroken;

        /// <summary>
        /// TimerToExplode is the fire-time limit, EffectiveRadius bounds the push, and
        /// ExplosiveForce is the impulse size at zero distance.
        /// </summary>
        public int TimerToExplode = 5, EffectiveRadius = 200, ExplosiveForce = 1000;

        /// <summary>
        /// Final distortion scale, set when the item explodes to 0.5 plus 1.5 times Scale.
        /// </summary>
        private float reqExplodeSize = 1;

        #endregion
        #region Constructors

        public ChaoticBaseExplosiveItem(ChaoticBaseLevelScene level, Vector2 position, bool IsDynamic = false)
            : base(level, position, IsDynamic)
        {
            Texture = Texture;
            ExplosiveRadius = 150;

            // Other explosions call DelayExplode on items with this flag set, rather than
            // BreakItem.
            IsExplosive = true;
        }
        #endregion
        #region Methods

        protected override void OnMaxTemperatureReached()
        {
            // A Broken item cannot catch fire again; otherwise the temperature is pushed to twice
            // the maximum and the fire animation starts.
            if (ItemPhysicalState != ItemPhysicalState.Broken)
            {
                Temperature = MaxTemperature * 2;
                PlayAnimation(ChaoticCore.Animations.FireAnimation);
                ItemPhysicalState = ItemPhysicalState.OnFire;
            }
            base.OnMaxTemperatureReached();
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (IsFixtureValid(fixtureB))
            {
                // Being hit by an item whose ItemType is "Prjtl_Flr" overheats this item to twice
                // MaxTemperature and disposes that item.
                if (((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemType == "Prjtl_Flr")
                {
                    Temperature = MaxTemperature * 2;
                    ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).Dispose();
                }
            }

            // In Farseer, returning false from a collision handler cancels the contact, so a
            // Broken item no longer collides.
            if (ItemPhysicalState != ItemPhysicalState.Broken)
            {
                return true;
            }
            return false;
        }

        public override void TurnOn()
        {
            base.TurnOn();
            // Switching the item on detonates it at once, with itself as the sender.
            Explode(this);
        }

        public override void Update()
        {
            base.Update();
            if (ItemPhysicalState == ItemPhysicalState.OnFire)
            {
                // With TimerToExplode at 5, the 300th update on fire takes TimeOnFire to about
                // 5.01 and triggers Explode.
                TimeOnFire += 0.0167f;
                if (TimeOnFire > TimerToExplode)
                {
                    Explode(this);
                }
            }

            if (delayedExp != null)
            {
                // The countdown is checked before it is decremented. DelayExplode(sender, 5)
                // counts 5 down to 0 over five updates and explodes on the sixth, passing on the
                // original sender.
                if (delayedExp.Countdown <= 0)
                {
                    Explode(delayedExp.Sender);
                    delayedExp = null;
                    return;
                }

                delayedExp.Countdown -= 1;
            }
        }

        /// <summary>
        /// Delays an explositon.
        /// </summary>
        /// <param name="sender">The item that has initiated OnFire.</param>
        /// <param name="delay">Amount of cycles that can pass before exploding.</param>
        public override void DelayExplode(ChaoticBaseSandboxEntity sender, int delay)
        {
            base.DelayExplode(sender, delay);
            // Only the first request is kept. Later calls during a countdown neither reset it nor
            // change the sender, but they do replay the fire animation.
            if (delayedExp == null)
            {
                delayedExp = new DelayedExp(sender, delay);
            }
            PlayAnimation(ChaoticCore.Animations.FireAnimation);
        }

        protected override void OnItemExplode(ChaoticBaseSandboxEntity sender)
        {

            // Outside a running simulation, for a non-explosive, or for an item already Broken,
            // only the base handler runs, so the blast happens once per run.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running
                && IsExplosive && ItemPhysicalState != ItemPhysicalState.Broken)
            {
                ItemPhysicalState = ItemPhysicalState.Broken;
                explodeSize = 0.5f;
                // With Scale 1 the target is 2.0, so the distortion grows from 0.5 in steps of
                // 2/14.
                reqExplodeSize = explodeSize + (Scale * 1.5f);
                StopAnimation();
                vxAudioManager.PlaySound(this, GeneralSoundEffects.Explosion1, 0.25f);
                CurrentLevel.ParticleSystem.SpawnParticle(ParticleTypes.Explosion, this);

                // Turning the item into a sensor stops the wreck from blocking other bodies.
                IsSensor = true;

                for (int i = 0; i < CurrentLevel.SandboxItems.Count; i++)
                {
                    var item = CurrentLevel.SandboxItems[i];

                    // The sender is skipped, so a chained explosion does not push or re-trigger
                    // the item that set it off.
                    if (item != this && item != sender)
                    {
                        var dist = item.Position - Position;
                        var l = dist.Length();

                        // Inside ExplosiveRadius, explosive items get a five-update delayed
                        // explosion and all other items are broken.
                        if (l < ExplosiveRadius)
                        {
                            if (item.IsExplosive)
                            {
                                item.DelayExplode(this, 5);
                            }
                            else
                            {
                                item.BreakItem();
                            }
                        }

                        if (item.PhysicCollider != null)
                        {
                            // Only items with a collider that are not Broken at this point are
                            // pushed, so any item that BreakItem has just made Broken gets no
                            // impulse.
                            if (item.ItemPhysicalState != ItemPhysicalState.Broken)
                            {
                                if (l < EffectiveRadius)
                                {

                                    // The push falls off linearly with distance. At 50 units with
                                    // EffectiveRadius 200 the factor is 0.75, which gives an
                                    // impulse of 750 pointing away from this item when
                                    // ExplosiveForce is 1000.
                                    var value = 1 - (l / (float)EffectiveRadius);

                                    dist.Normalize();
                                    item.PhysicCollider.Awake = true;
                                    item.PhysicCollider.ApplyLinearImpulse(dist * value * ExplosiveForce);
                                }
                            }
                        }

                    }
                }

            }

            base.OnItemExplode(sender);
        }

        protected override void OnSimulationStart()
        {
            // Rotation is unlocked for the run and locked again in OnSimulationStop.
            PhysicCollider.FixedRotation = false;

            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            delayedExp = null;
            TimeOnFire = 0;
            IsSensor = false;
            PhysicCollider.FixedRotation = true;
            base.OnSimulationStop();
        }

        public override void DrawDistoriton()
        {
            if (CurrentLevel.SimulationStatus == SimulationStatus.Running
                && IsExplosive && ItemPhysicalState == ItemPhysicalState.Broken && explodeSize < reqExplodeSize)
            {
                // Each draw while Broken grows the sprite by a fourteenth of the target and fades
                // its alpha with the growth still remaining. With Scale 1, eleven draws take it
                // from 0.5 past 2.0, after which it stops drawing.
                explodeSize += reqExplodeSize / 14;
                vxGraphics.SpriteBatch.Draw(UI.ChaoticUI.Textures.ExplsnDistortion, Position, null, new Color(255, 255, 255, 0.5f * (reqExplodeSize - explodeSize)),
              0f, UI.ChaoticUI.Textures.ExplsnDistortion.Bounds.Size.ToVector2() / 2, explodeSize, SpriteEffect, LayerDepth);
            }
        }

        public override void Draw(vxCamera camera, string renderpass)
        {
            // A Broken item without IsDrawnWhenBroken draws only its current animation.
            if (ItemPhysicalState != ItemPhysicalState.Broken || (ItemPhysicalState == ItemPhysicalState.Broken && IsDrawnWhenBroken))
            {
                base.Draw(camera, renderpass);
            }
            else
            {
                DrawAnimation();
            }
        }
        #endregion
        #region Subclasses

        /// <summary>
        /// A pending explosion: Countdown counts updates, and Sender is the item that started it.
        /// </summary>
        private class DelayedExp
        {
            #region Constructors
            public DelayedExp(ChaoticBaseSandboxEntity sender, int delay)
            {
                Countdown = delay;
                Sender = sender;
            }
            #endregion

            #region Properties
            public int Countdown { get; set; }

            public ChaoticBaseSandboxEntity Sender { get; private set; }
            #endregion
        }

        #endregion

    }
}
