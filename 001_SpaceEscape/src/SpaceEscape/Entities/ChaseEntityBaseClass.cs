/*
 * Homing projectiles steer toward a target each update and fade out when tracking stops. The
 * target is one of three shared static flares, or else a ship picked by index from the level.
 * OnEnabled resets counters and the trail and attaches the collision handler; Update steers, lays
 * trail steps and counts down; OnDisabled caps the trail and triggers a blast. A static field,
 * shared by every chase entity, records the missile currently nearest its target ship. The level's
 * EMP event switches steering off and spins the missile. RaptorHomingMissiles and
 * HeatSeekerMissile are pooled variants that differ in their stats and spawn offsets.
 */
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using SpaceEscape.Graphics;
using SpaceEscape.Particles;

namespace SpaceEscape.Entities
{
    public  abstract class ChaseEntityBaseClass : BaseEntity
    {
        public Microsoft.Xna.Framework.Audio.SoundEffectInstance MissileWoosh;
        private TrailBase _trail;
        public TrailBase Trail { get { return _trail; } }

        /// <summary>
        /// When false, Update stops steering and runs down the countdown instead. Both OnEnabled
        /// and the EMP handler write this flag.
        /// </summary>
        public bool IsChaseLogicActivae = true;

        public int itemScoreValue = 10;
        /// <summary>
        /// Holds 1, 2 or 3 (Random.Next's upper bound is exclusive) and picks which static flare
        /// GetTarget follows.
        /// </summary>
        int FlareIndex;
        public static FlareEntity Flare1, Flare2, Flare3;
       
        protected FlyerSpriteRenderer FlyerSpriteRenderer { get { return (FlyerSpriteRenderer)spriteRenderer; } }
        public bool DoWoosh;
        /// <summary>
        /// Stored as the reverse of the travel direction: Update sets the velocity along minus this
        /// vector.
        /// </summary>
        public Vector2 CurrentDirection;
        public int StartCount;
        public float Speed = 1.2f;
        public float TurnSpeed = 1;

        int count;
        /// <summary>
        /// Starts each life at 1. The untracked branch of Update subtracts from it, and the entity
        /// disables itself once it drops below zero.
        /// </summary>
        protected float countdown = 1;
        int targetShipIndex;
        public ShipBase TargetShip { get { return Level.Ships[targetShipIndex]; } }
        public float DamageAmount = 50;
        public bool IsTrackIsEnabled = true;
        public int treailAdder = 4;

        public Color WarningColour = Color.Orange;
        public Rectangle WarningSpriteSource = new Rectangle(2, 130, 60, 60);
        float requestedSpriteScale = 2;
        float spriteScale = 1.25f;
        public int currentItemLife;

        /// <summary>
        /// One static field shared by all chase entities and subclasses. CheckClosest and OnEnabled
        /// update it.
        /// </summary>
        static ChaseEntityBaseClass _closestMissile;
        public static ChaseEntityBaseClass ClosestMissile { get { return _closestMissile; } }
        public ChaseEntityBaseClass(EntitiesKeys entityKey, Vector2 Position ) : base(entityKey, Position)
        {
            InitPhysics();
            Scale = 1.25f;
            _trail = new TrailBase(Scene, Position);
            FlareIndex = new Random().Next(1, 4);
            // The subscription stays live across enable and disable cycles. OnDisposed removes it.
            Level.EMPBlaseEvent += Level_EMPBlaseEvent;
            WarningSpriteSource = SpriteSheets.GetSpriteInfo(EntitiesKeys.WarningAlert).Bounds;
        }

        protected virtual void InitPhysics()
        {
            // The body is an 8 by 64 box (display units, converted to simulation units) at the
            // spawn point.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                ConvertUnits.ToSimUnits(8), ConvertUnits.ToSimUnits(64), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.UserData = this;
        }

        public override void OnEnabled()
        {
            // DoWoosh must be set before base.OnEnabled runs, as the pooled subclasses do.
            // Otherwise no looping sound is created, and the null checks elsewhere skip the audio.
            if (DoWoosh)
            {
                MissileWoosh = vxAudioManager.PlaySoundNow(SoundEffectKey.SndFxMissileWoosh, 0.25f * vxAudioManager.SoundEffectVolume, 0, true, true);
                MissileWoosh.IsLooped = true;
                MissileWoosh.Volume = 0;
                MissileWoosh.Pitch = 0;
            }

            IsChaseLogicActivae = true;
            base.OnEnabled();
            // The first chase entity enabled while the shared slot is empty claims it. Later ones
            // take it only through CheckClosest.
            if (_closestMissile == null)
            {
                _closestMissile = this;
            }
            countdown = 1;
            count = 0;
            Trail.Reset();
            PhysicCollider.OnCollision += PhysicCollider_OnCollision;
        }

        /// <summary>
        /// The blast, trail cap and score count run only if the entity was enabled for more than 10
        /// updates.
        /// </summary>
        public override void OnDisabled()
        {
            base.OnDisabled();
            MissileWoosh?.Stop();
            if (count > 10)
            {
                if (DoWoosh)
                {
                    Level.ScoreHandler.MissileCount++;
                }

                Trail.DecrementRateFactor = 0.01f;
                Trail.Cap();
                // Adds a final trail point 60 units from the centre, along the direction given by
                // Rotation plus a quarter turn. Update uses the same offset for its trail steps.
                Trail.AddStep(Position - vxMathHelper.GetRotatedVector(Rotation + (MathHelper.Pi / 2)) * (60), Rotation);

                Level.DoBlast(Position);
                PhysicCollider.AngularVelocity = 0;
                count = 0;

                PhysicCollider.OnCollision -= PhysicCollider_OnCollision;
            }
        }
        protected override vxEntityRenderer CreateRenderer()
        {
            if (spriteRenderer == null)
            {
                spriteRenderer = AddComponent<FlyerSpriteRenderer>();
            }
            return spriteRenderer;
        }

        /// <summary>
        /// Reacts only while the entity is tracking and enabled. It stops steering, applies a
        /// random spin of -20 to 20, awards a 15-point score particle and shortens the countdown by
        /// a random reciprocal.
        /// </summary>
        private void Level_EMPBlaseEvent(object sender, EMPBlaseEventArgs e)
        {
            if(IsChaseLogicActivae && IsEnabled)
            {
                IsChaseLogicActivae = false;
                PhysicCollider.AngularVelocity = vxRandom.GetRandomValue(-20, 20);
                ((ScoreParticle)Level.ParticleSystem.SpawnParticle(ParticleTypes.ScoreParticle, this)).ScoreValue = 15;

                countdown -= 1f / (float)vxRandom.GetRandomValue(0, 10);
            }
        }

        public virtual void Explode()
        {
             IsEnabled = false;
        }

        /// <summary>
        /// The flares are tried in the order 1 to 3, but each is taken only if it matches
        /// FlareIndex. A missing flare falls back to the target ship.
        /// </summary>
        public virtual vxEntity2D GetTarget()
        {
            if(FlareIndex == 1 && Flare1 != null)
            {
                return Flare1;
            }
            if (FlareIndex == 2 && Flare2 != null)
            {
                return Flare2;
            }
            if (FlareIndex == 3 && Flare3 != null)
            {
                return Flare3;
            }

            return TargetShip;
        }
       
        /// <summary>
        /// Clamps the index into the ship list: with 2 ships, 5 becomes 1 and -1 becomes 0.
        /// </summary>
        internal void SetTargetShip(int index)
        {
            targetShipIndex = MathHelper.Clamp(index, 0, Level.Ships.Count - 1);
        }

        /// <summary>
        /// Compares this entity's distance to its target ship with the current holder's distance to
        /// that same ship, and takes the slot if it is nearer.
        /// </summary>
        public virtual void CheckClosest()
        {
            if(ClosestMissile != null)
            {
                float dist = (TargetShip.Position - ClosestMissile.Position).Length();

                if((TargetShip.Position - Position).Length() < dist)
                {
                    _closestMissile = this;
                }
            }
        }
        int i;
        public override void Update()
        {
            base.Update();

            if (IsEnabled)
            {
                count++;
                CheckClosest();

                // Only when the level flag is set: a missile within 500 units spins its target
                // ship by pi/100 per update. Every missile also adds its heading into the ship's
                // average vector. That heading is weighted by clamp(1000/d, 0, 1): at d = 2000 the
                // weight is 0.5, and at 1000 or less it is 1.
                if (Level.IsStartBackground)
                {
                    if((Position - TargetShip.Position).Length() < 500)
                    {
                        TargetShip.Rotation += MathHelper.Pi / 100;
                    }

                   TargetShip.MissileAvgCount++;
                   TargetShip.MissileAverageVector += vxMathHelper.GetRotatedVector(Rotation - (MathHelper.Pi / 2)) * MathHelper.Clamp(1000 / (Position - TargetShip.Position).Length(), 0, 1); 
                                    
                }

                
                // The volume falls off linearly with distance to the current target: at 750 units
                // it is 0.5, and at 1500 or more it is 0.
                float vol = 1 - MathHelper.Clamp((GetTarget().Position - Position).Length() / 1500, 0, 1);

                if (MissileWoosh != null)
                {
                    MissileWoosh.Volume = (vol) * vxAudioManager.SoundEffectVolume;
                    MissileWoosh.Pitch = 0.5f;
                }

                // Steering starts only after StartCount updates, and only while tracking is active
                // and enabled.
                if (IsChaseLogicActivae && count > StartCount && IsTrackIsEnabled)
                {
                    Vector2 targetDistance = GetTarget().Position - Position;
                    targetDistance.Normalize();
                    Vector2 distance = CurrentDirection - targetDistance;

                    // Moves CurrentDirection away from the target direction by a 1/25 step, scaled
                    // by TurnSpeed. Because velocity uses the negated vector, the heading turns
                    // toward the target. Example: with (1,0) and a target direction of (0,1), the
                    // vector becomes (1.04,-0.04). After normalising, the heading is about
                    // (-0.999,0.038).
                    CurrentDirection += distance / 25 * TurnSpeed;


                    if (PhysicCollider != null)
                    {
                        PhysicCollider.Restitution = 0;
                        PhysicCollider.Friction = 0;
                        // The rotation is set from the vector before normalising. The velocity
                        // below uses the unit length.
                        PhysicCollider.Rotation = -vxMathHelper.GetRotationFromDirection(CurrentDirection);

                        CurrentDirection.Normalize();
                        // The ship's SpeedFactor scales the speed, so missiles keep pace with the
                        // speed of their target ship.
                        PhysicCollider.LinearVelocity = -1 * Speed * TargetShip.SpeedFactor * CurrentDirection;
                    }
                }
                else
                {
                    // Starting at 1, the countdown falls below zero after 201 untracked updates,
                    // and the entity then disables itself.
                    countdown -= 0.005f;
                    if (MissileWoosh != null)
                    {
                        MissileWoosh.Pitch = (float)Math.Sin(Rotation * 2);
                    }
                    if (countdown < 0)
                    {
                        IsEnabled = false;
                    }
                }

                i++;
                // Adds a trail point every treailAdder-th update (4 by default), once StartCount
                // updates have passed.
                if (i % treailAdder == 0 && count > StartCount)
                {
                    Trail.AddStep(Position - vxMathHelper.GetRotatedVector(Rotation + (MathHelper.Pi / 2)) * (60), Rotation);
                }
            }
        }


        /// <summary>
        /// Drawing is skipped on the off-screen calls numbered 11 to 14, 21 to 24, 31 to 34 and 41
        /// to 44, which makes the warning blink. After 50 calls the icon eases from 2 toward 1.5.
        /// </summary>
        public override void DrawOffScreen(vxCamera2D camera)
        {

            currentItemLife++;
            int flashTime = 5;
            if (currentItemLife > 10 && currentItemLife < 10 + flashTime
                || currentItemLife > 20 && currentItemLife < 20 + flashTime
                || currentItemLife > 30 && currentItemLife < 30 + flashTime
                || currentItemLife > 40 && currentItemLife < 40 + flashTime)
            {
                return;
            }

            if (currentItemLife > 50) 
                requestedSpriteScale = 1.5f;

            spriteScale = vxMathHelper.Smooth(spriteScale, requestedSpriteScale, 8);
            
            Vector2 diff = Position - GetTarget().Position;
           
            diff.Normalize();
            Vector2 position = GetTarget().Position + diff * 350;
            position = GetOffScreenIconPosition(camera);
           
            vxGraphics.SpriteBatch.Draw(SpriteSheets.EntitiesSpriteSheet, position, WarningSpriteSource, WarningColour * Alpha, 0, Origin, spriteScale, SpriteEffect, LayerDepth);
          
        }

        /// <summary>
        /// Unsubscribing from the level event stops a disposed entity from reacting to later EMPs.
        /// </summary>
        protected override void OnDisposed()
        {
            base.OnDisposed();
            Level.EMPBlaseEvent -= Level_EMPBlaseEvent;
            PhysicsSimulation.RemoveBody(PhysicCollider);
        }

        /// <summary>
        /// Contacts with shield or EMP pickups, and with EMP bodies, are ignored. A shield fixture
        /// (UserData "Shield") loses 0.12 strength. A ship takes damage only when its shield
        /// strength is below 1. A fighter is destroyed and counted toward an achievement. Every hit
        /// that is handled awards itemScoreValue and disables the missile. Returning false tells
        /// Farseer to cancel this contact.
        /// </summary>
        public virtual bool PhysicCollider_OnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {

            if (IsEnabled)
            {
                object objectb = fixtureB.Body.UserData;

                if (!(objectb is ShieldPowerUp) && !(objectb is EMPPowerUp) && !(objectb is EMP))
                {
                    if (fixtureB.Body.UserData as string == "Shield")
                    {
                        TargetShip.ShieldBlend = 1;
                        TargetShip.ShieldStrength -= 0.12f;
                    }

                    if (fixtureB.Body.UserData is ShipBase)
                    {
                        if (TargetShip.ShieldStrength < 1)
                        {
                            OnShipCollision();
                        }
                    }

                    if (fixtureB.Body.UserData is AttackFighter)
                    {
                        Level.DoBlast(_position);
                        Level.IncAchievemnt(Achievments.Destroy25Fighters);
                        (fixtureB.Body.UserData as AttackFighter).MarkForDisposal();
                 
                    }

                    if (fixtureB.Body.UserData is EMP)
                    {
                        ((ScoreParticle)Level.ParticleSystem.SpawnParticle(ParticleTypes.ScoreParticle, this)).ScoreValue = itemScoreValue;
                    }
                    else
                    {
                        ((ScoreParticle)Level.ParticleSystem.SpawnParticle(ParticleTypes.ScoreParticle, this)).ScoreValue = itemScoreValue;
                    }
                        
                    IsEnabled = false;
                }

            }
            return false;
        }

        public virtual void OnShipCollision()
        {
            TargetShip.Damage(DamageAmount);
        }
    }


    /// <summary>
    /// The engine keeps a pool of 25 of these. Each construction advances a static counter, so the
    /// pooled instances start 100 units apart from (1,-100): (1,-100), (101,-100), and so on.
    /// </summary>
    [vxRegisterObjectPool(25)]
    public class RaptorHomingMissiles : ChaseEntityBaseClass
    {
        static int mult = 0;
        static Vector2 offset = new Vector2(1, -100);
        static Vector2 positioner = new Vector2(100, 0);

        public RaptorHomingMissiles() : base(EntitiesKeys.RaptorMissile, Vector2.Zero)
        {
            Speed = 1.35f;
            TurnSpeed = 1f;
            WarningColour = Color.MediumPurple;
            itemScoreValue = 25;
            DamageAmount = 100;
           
            Position = offset + (positioner * mult++);
            
            // Category 19 bodies skip continuous collision detection against each other.
            PhysicCollider.CollisionCategories = Category.Cat19;
            PhysicCollider.IgnoreCCDWith = Category.Cat19;

        }

        public override void OnEnabled()
        {
            // Setting DoWoosh before base.OnEnabled makes the base create the looping woosh sound.
            DoWoosh = true;
            base.OnEnabled();
        }

        
    }



    /// <summary>
    /// A pool of 25 that starts 50 units apart from (1,-25): (1,-25), (51,-25), and so on. These
    /// use the base class's default speed, turn rate, damage and score.
    /// </summary>
    [vxRegisterObjectPool(25)]
    public class HeatSeekerMissile : ChaseEntityBaseClass
    {
        static int mult = 0;
        static Vector2 offset = new Vector2(1, -25);
        static Vector2 positioner = new Vector2(50, 0);

        public HeatSeekerMissile() : base(EntitiesKeys.HomingMissile, Vector2.One)
        {


            Position = offset + (positioner * mult++);

            PhysicCollider.CollisionCategories = Category.Cat19;
            PhysicCollider.IgnoreCCDWith = Category.Cat19;

        }

        public override void OnEnabled()
        {
            DoWoosh = true;
            base.OnEnabled();
        }

        
    }
}
