/*
 * Drives a ship entity built from several parts: a kinematic circular physics body, a larger
 * sensor shield body, boost and health state, three trails and a looping engine sound. Physics
 * contacts reach PhysicCollider_OnCollision, which applies power-ups or calls Explode for mines
 * and ion blasts. Explode is also reached when Health hits 0. It puts the ship into a hit state
 * and, for the local ship, runs the one-time second-wind dialog. Each Update either animates the
 * crash, steers the background ship from incoming missiles, or steers the player ship from
 * TargetDirection once CanStart is set. It then lays trail steps and recomputes speed from
 * altitude.
 */
namespace SpaceEscape.Entities
{
    using System;
    using FarseerPhysics.Factories;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using VerticesEngine;
    using VerticesEngine.Audio;
    using VerticesEngine.Graphics;
    using VerticesEngine.Input;
    using VerticesEngine.Net;
    using VerticesEngine.UI;

    public class ShipBase : BaseEntity
    {
        private TrailBase trail;

        public vxEnumEntityController EntityController
        { get { return m_entityController; } }

        private vxEnumEntityController m_entityController;

        /// <summary>
        /// The shield is a sensor circle three times the collider's radius. It reports overlaps
        /// without pushing anything, and its UserData is the string "Shield" rather than the ship.
        /// </summary>
        public FarseerPhysics.Dynamics.Body Shield;

        public string PlayerID
        { get { return m_playerid; } }

        private TrailBase sideTrailL;
        private TrailBase sideTrailR;
        public ShipStats ShipStats;
        private string m_playerid;
        public Microsoft.Xna.Framework.Audio.SoundEffectInstance ShipLoop;
        /// <summary>
        /// _boost can run above 2 (it is set to 3.5 by a speed pickup or a second wind). Readers
        /// see it clamped through Boost and BoostFactor, and Update drains it by 0.01 a frame down
        /// to 1.
        /// </summary>
        private float _boost = 1;
        private Color ShieldColor = Color.DeepSkyBlue;
        private float BoostFactor = 1;
        /// <summary>
        /// Steering state that starts pointing up the screen (negative Y), the direction in which
        /// Altitude grows.
        /// </summary>
        private Vector2 CurrentDirection = -Vector2.UnitY;
        /// <summary>
        /// Update normalises this before use, so only its direction matters.
        /// </summary>
        public Vector2 TargetDirection = -Vector2.UnitY;

        private Graphics.ShipSpriteRenderer shipSpriteRenderer;

        public Vector2 NetTargetPosition;
        public Rectangle SpriteSheetLocForShield = new Rectangle(0, 384, 64, 64);
        private Vector2 textPos;
        private bool IsHit;
        private int HitCounter;

        /// <summary>
        /// Write through Health so that the clamp, the GUI flash and the explosion check run;
        /// direct writes to this field skip them.
        /// </summary>
        public float _health = 100;
        public Color HealthGUIColour = Color.White;
        /// <summary>
        /// Set to 1 on each health change and eased back to 0 in Update, where it fades
        /// HealthGUIColour from ReqHealthGUIColour back to white.
        /// </summary>
        private float _healthHitSmooth;
        private Color ReqHealthGUIColour = Color.White;
        public bool HasExploded = false;
        /// <summary>
        /// Cleared whichever way the second-wind dialog resolves, so the dialog is offered once per
        /// ship.
        /// </summary>
        private bool IsScndWindAvailable = true;
        private float _speedFactor = 40;
        public float reqAIRot;
        private int i;
        /// <summary>
        /// Sum of missile directions for the background ship. Update divides it by MissileAvgCount,
        /// then resets it to the ship's own heading with a count of 1.
        /// </summary>
        public Vector2 MissileAverageVector = -Vector2.UnitY;
        public int MissileAvgCount = 1;
        public float ThkFactor = 1;

        /// <summary>
        /// Creates an Instance of the Ship
        /// </summary>
        public ShipBase(ShipsKeys ShipsKeys, string id = "", vxEnumEntityController entityController = vxEnumEntityController.None) : base(EntitiesKeys.FighterJet, Vector2.Zero)
        {
            //Data
            m_playerid = id;

            //Farseer Properties
            PhysicCollider = BodyFactory.CreateCircle(Scene.PhysicsSimulation, 1, 1, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            //Local
            this.m_entityController = entityController;

            //Initialize Stats and Sprite Sheet
            ShipStats = new ShipStats(ShipsKeys);
            SpriteSourceRectangle = ShipStats.SpriteSheetLocation;


            //Initialize Shields
            Shield = BodyFactory.CreateCircle(Scene.PhysicsSimulation, 3, 1, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            Shield.BodyType = FarseerPhysics.Dynamics.BodyType.Kinematic;
            Shield.IsSensor = true;
            Shield.UserData = "Shield";

            //Initialize Farseer ship collider
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Kinematic;
            PhysicCollider.Restitution = 0.65f;
            PhysicCollider.UserData = this;
            PhysicCollider.OnCollision += PhysicCollider_OnCollision;

            //Trail and side trails
            trail = new TrailBase(Scene, Position);
            trail.color = Color.Orange;
            // Replaces the orange set just above with the current sky palette's trail colour.
            trail.color = Level.ColorPairs[Level.skyindex].Trail;

            sideTrailL = new TrailBase(Scene, Position);
            sideTrailL.color = Color.Gray;

            sideTrailR = new TrailBase(Scene, Position);
            sideTrailR.color = Color.Gray;

            Scale = 2;

            // The looping engine sound is kept as an instance so that Update can bend its pitch
            // with boost and OnDisposed can stop it.
            ShipLoop = vxAudioManager.PlaySoundNow(SoundEffectKey.ShipLoop, 0.25f * vxAudioManager.SoundEffectVolume, 0, true, true);
        }
        protected override vxEntityRenderer CreateRenderer()
        {
            if (shipSpriteRenderer == null)
            {
                shipSpriteRenderer = AddComponent<Graphics.ShipSpriteRenderer>();
            }
            return shipSpriteRenderer;
        }

        /// <summary>
        /// Method that handles when the ship collides with an object
        /// Handles when a collectable comes into contact with the ship
        /// </summary>
        private bool PhysicCollider_OnCollision(FarseerPhysics.Dynamics.Fixture fixtureA, FarseerPhysics.Dynamics.Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            // Farseer passes the ship's own fixture as fixtureA, so the other party's UserData is
            // read from fixtureB.
            object objB = fixtureB.Body.UserData;

            if (objB is ShieldPowerUp)
            {
                // A shield pickup restarts the shield and awards 10 points through a score
                // particle, which adds its value to the score on its first update.
                ActivateSheilds();
                ((ScoreParticle)((vxGameplaySceneBase)Level).ParticleSystem.SpawnParticle(Particles.ParticleTypes.ScoreParticle, this)).ScoreValue = 10;
            }
            else if (objB is FlarePowerUp)
            {
                // Create three flares at angles 1, 2, and 3
                new FlareEntity(Position, 1);
                new FlareEntity(Position, 2);
                new FlareEntity(Position, 3);
            }
            else if (objB is EMPPowerUp)
            {
                new EMP(Position);
                ((ScoreParticle)((vxGameplaySceneBase)Level).ParticleSystem.SpawnParticle(Particles.ParticleTypes.ScoreParticle, this)).ScoreValue = 20;
            }
            else if (objB is WaspsPowerUp)
            {
                // Create wasp missiles at different rotations
                new WaspMissle(Position).Rotation = MathHelper.PiOver2;
                new WaspMissle(Position).Rotation = -MathHelper.PiOver2;
                new WaspMissle(Position).Rotation = MathHelper.Pi / 4;
            }
            else if (objB is HealthPowerUp)
            {
                new HealthEntity(Position);
                // Heal adds 50 health, capped at 100 by Health, and restores the trail colour and
                // the engine pitch.
                Heal();
            }
            else if (objB is SpeedBoostPowerUp)
            {
                ((ScoreParticle)((vxGameplaySceneBase)Level).ParticleSystem.SpawnParticle(Particles.ParticleTypes.ScoreParticle, this)).ScoreValue = 15;

                // Trigger hyperdrive and reset trails
                _boost = 3.5f;
                // Both side trails restart at zero thickness with a fresh first step 40 units
                // either side of the ship, so the boost streak begins here.
                sideTrailL.thk = 0;
                sideTrailL.AddStep(Position + vxMathHelper.GetRotatedVector(Rotation) * 40, Rotation);
                sideTrailR.thk = 0;
                sideTrailR.AddStep(Position - vxMathHelper.GetRotatedVector(Rotation) * 40, Rotation);
                vxAudioManager.PlaySound(this, SoundEffectKey.Hyperdrive, 1, 0, true);
            }

            // Handle mine collisions
            if (objB is Mine)
            {
                // Mine hits are counted for scoring before the ship explodes.
                Level.ScoreHandler.MineCount += 1;
                Explode(objB.GetType());
            }

            // Handle ion cannon blast collisions
            if (objB is IonCannonBlast)
            {
                Explode(objB.GetType());
            }

            // Returning true keeps the contact, so the physics response still happens.
            return true;
        }


        /// <summary>
        /// Boost factor result by missle
        /// </summary>
        public float Boost
        { get { return MathHelper.Clamp(_boost, 1, 2); } }
        /// <summary>
        /// Timeframe in which the ship will turn
        /// </summary>
        public float TurnSpeed
        { get { return .0125f + ((ShipStats.Agility / 2) * .035f); } }
        /// <summary>
        /// Dispose of any audio instances and call base method
        /// </summary>
        protected override void OnDisposed()
        {
            //Dispose of any audio instances
            ShipLoop.Stop();
            ShipLoop.Dispose();

            base.OnDisposed();
        }

        /// <summary>
        /// Initializes a new shield on the ship
        /// </summary>
        public void ActivateSheilds()
        {
            // Play the sound effect for activating the shields at full volume
            vxAudioManager.PlaySound(this, SoundEffectKey.ShipShields, 1f, 0, true);

            // Reset shield-related properties
            ShieldBlend = 0f;
            // Resets the shield to full strength, zero blend and a requested scale of 1 on the
            // sprite renderer, which holds these values.
            ShieldStrength = 1f;
            ReqShieldScale = 1f;
        }
        public float ShieldBlend
        {
            // The shield values live on the ship's sprite renderer, so these properties need
            // CreateRenderer to have run first.
            get { return shipSpriteRenderer.ShieldBlend; }
            set { shipSpriteRenderer.ShieldBlend = value; }
        }
        public float ShieldStrength
        {
            get { return shipSpriteRenderer.ShieldStrength; }
            set { shipSpriteRenderer.ShieldStrength = value; }
        }
        private float ShieldScale
        {
            get { return shipSpriteRenderer.ShieldScale; }
            set { shipSpriteRenderer.ShieldScale = value; }
        }
        private float ReqShieldScale
        {
            get { return shipSpriteRenderer.ReqShieldScale; }
            set { shipSpriteRenderer.ReqShieldScale = value; }
        }
        private void DrawString(string text)
        {
            float txtScale = 5f;
            SpriteFont fnt = vxInternalAssets.Fonts.ViewerFont;

            // Draws a black copy offset by 2 pixels as a drop shadow, then the green text on top.
            // It then moves textPos down one scaled line so that successive calls stack.
            vxGraphics.SpriteBatch.DrawString(fnt, text, textPos + Vector2.One * 2, Color.Black, txtScale, vxHorizontalJustification.Left, vxVerticalJustification.Top);
            vxGraphics.SpriteBatch.DrawString(fnt, text, textPos, Color.LimeGreen, txtScale, vxHorizontalJustification.Left, vxVerticalJustification.Top);
            textPos += new Vector2(0, fnt.LineSpacing * txtScale);
        }

        public void ShowAd()
        {
            // Clears the crash state and the score and drops boost back to normal. Health and the
            // second-wind flag are left as they are.
            IsHit = false;
            HitCounter = 0;
            Level.ScoreHandler.Reset();
            _boost = 1.0f;
        }

        public void ExitLevel()
        {
            // Loads a fresh level scene in place of the current one.
            vxSceneManager.LoadScene(new LevelScreenBaseClass());
        }

        public void Heal()
        {
            ThkFactor = 1;
            ShipLoop.Pitch = 0;
            Health += 50;
            trail.color = Level.ColorPairs[Level.skyindex].Trail;
        }
        public float Health
        {
            get { return _health; }
            set
            {
                // Red when the new value is lower than the old one, blue when it is equal or
                // higher. The comparison uses the value before clamping.
                ReqHealthGUIColour = value < _health ? Color.Red : Color.DeepSkyBlue;
                _health = MathHelper.Clamp(value, 0, 100);
                // The trail fades toward gray as health drops, with a blend amount of (health +
                // 20) / 100. At 50 health the colour is 0.7 of the way to the palette colour; at 0
                // health it is 0.2 of the way.
                trail.color = Color.Lerp(Color.Gray, (Level.ColorPairs[Level.skyindex].Trail), ((_health + 20) / 100));
                // Explodes once, when health reaches 0; a ship already going down is not exploded again.
                if (_health == 0 && !IsHit)
                {
                    Explode(typeof(float));
                }

                _healthHitSmooth = 1;
            }
        }
        public void Damage(float damgeAmount)
        {
            ((vxCamera2D)base.CurrentScene.Cameras[0]).ShakeChamera(damgeAmount / 10, 10);
            // Strength scales the hit by a multiplier of 2 − Strength / 2.5. A 20-point hit costs
            // 20 health at Strength 2.5 and 40 at Strength 0. The camera shake above uses a tenth
            // of the raw amount.
            Health -= damgeAmount * (2 - ShipStats.Strength / 2.5f);
        }
        /// <summary>
        /// Returns the appropriate SoundEffectKey based on the provided integer value that represents the fail sound number
        /// </summary>
        private SoundEffectKey GetFailSound(int randI)
        {
            // Any value outside 1–6 falls back to the fifth fail sound.
            SoundEffectKey returnValue = SoundEffectKey.ShipFail5;
            switch (randI)
            {
                case 1: { returnValue = SoundEffectKey.ShipFail1; } break;
                case 2: { returnValue = SoundEffectKey.ShipFail2; } break;
                case 3: { returnValue = SoundEffectKey.ShipFail3; } break;
                case 4: { returnValue = SoundEffectKey.ShipFail4; } break;
                case 5: { returnValue = SoundEffectKey.ShipFail5; } break;
                case 6: { returnValue = SoundEffectKey.ShipFail6; } break;
            }
            return returnValue;
        }
        /// <summary>
        /// Explodes the ship and either invokes the fail screen, displays the second wind dialog box, or removes the ship entirely
        /// </summary>
        public void Explode(Type source)
        {
            Console.WriteLine("Player Destroyed by " + source);
            ((vxCamera2D)base.CurrentScene.Cameras[0]).ShakeChamera(5, 25);
            // For the background ship, nothing past the log line and the camera shake runs, so it
            // keeps flying.
            if (!Level.IsStartBackground) //Ignore collisions for background ship
            {
                if (EntityController == vxEnumEntityController.Local)
                {
                    // On the local ship's first fatal hit with the second wind still unused, this
                    // shows the second-wind screen. Its outcome arrives later through these
                    // handlers.
                    if (IsScndWindAvailable && !IsHit)
                    {
                        vxAudioManager.PlaySound(this, GetFailSound((int)vxRandom.GetRandomValue(1, 6)), 1, 0, true);
                        SecondWindScreen scnd = new SecondWindScreen(Level);
                        // Handle second wind success
                        scnd.OnSuccess += delegate (object c, EventArgs e)
                        {
                            // Fires later, after IsHit has been set below, and undoes the crash.
                            // Health goes back to 50, boost to 3.5, the spin stops, and the body
                            // becomes kinematic again so it stops falling.
                            IsScndWindAvailable = false;
                            Health = 50;
                            _boost = 3.5f;
                            vxAudioManager.PlaySound(this, SoundEffectKey.Hyperdrive, 1, 0, true);
                            PhysicCollider.AngularVelocity = 0.0f;
                            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Kinematic;
                            IsHit = false;
                        };

                        // Handle second wind failure
                        scnd.OnFailure += delegate (object c, EventArgs e)
                        {
                            // On failure the score is finalised and the ship stays in the hit
                            // state. HitCounter restarts, so the crash spin is re-seeded and the
                            // 200-frame count toward the end dialog starts from now.
                            IsScndWindAvailable = false;
                            Level.ScoreHandler.Finalise(Level);
                            Level.DoBlast(Position);
                            HitCounter = 0;
                            IsHit = true;
                        };

                        vxSceneManager.AddScene(scnd);

                    }
                    else if (!IsHit)
                    {
                        // With the second wind already used, this plays a fail sound and finalises
                        // the score once; the IsHit check stops a repeat.
                        vxAudioManager.PlaySound(this, GetFailSound((int)vxRandom.GetRandomValue(1, 6)), 1, 0, true);
                        HitCounter = 0;
                        Level.ScoreHandler.Finalise(Level);
                    }
                }


                // Mark ship as hit, run physics, and create blast
                IsHit = true;
                // HasExploded stays true even if the second wind later revives the ship.
                HasExploded = true;
                Level.DoBlast(Position);
            }
        }
        /// <summary>
        /// Determines how fast the ship should travel
        /// </summary>
        public float SpeedFactor
        {
            get { return _speedFactor; }
        }
        /// <summary>
        /// Is the current altitude that the player is passed the sun
        /// </summary>
        public float Altitude
        { get { return ((-Position.Y)) / 2; } }


        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            vxAudioManager.PlaySound(this, SoundEffectKey.Hyperdrive, 1, 0, false);

        }
        /// <summary>
        /// Gates player steering in Update. Until it is set, a non-background ship that is not hit
        /// keeps its last velocity.
        /// </summary>
        public bool CanStart;
        public override void Update()
        {
            // Update UI elements that flash on hit
            _healthHitSmooth = vxMathHelper.Smooth(_healthHitSmooth, 0, 8);
            HealthGUIColour = Color.Lerp(Color.White, ReqHealthGUIColour, _healthHitSmooth);

            // Decrement boost and set boost factor
            _boost = MathHelper.Clamp(_boost - .01f, 1, float.MaxValue);
            // For example, a 3.5 boost drains 0.01 per frame, so BoostFactor stays at 2 for 150
            // frames and then falls to 1 over the next 100.
            BoostFactor = MathHelper.Clamp(_boost, 1, 2f);

            // Call base update method
            base.Update();

            // Set ship loop pitch based on boost factor
            ShipLoop.Pitch = BoostFactor - 1;

            if (IsHit)
            {
                // Set ship state and trail color when ship is hit

                trail.color = Color.Gray * .45f;

                // HitCounter 0 marks the first crash frame. The ship gets a spin from -20 to 19,
                // seeded from its distance to the origin, and a dynamic body so that the spin and
                // the falling velocity take effect.
                if (HitCounter == 0)
                {
                    // Initial hit, add spin to PhysicCollider and change BodyType
                    PhysicCollider.AngularVelocity = (float)new Random((int)Position.Length()).Next(-20, 20);
                    PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
                }
                // On every 18th crash frame, starting with the first, the trail flashes darker.
                if (HitCounter % 18 == 0)
                {
                    // Flash trail when hit
                    trail.color = Color.Black * .35f;
                }

                // Boost climbs by a net 0.14 per frame while crashing, so the factor reaches its
                // cap of 3 within roughly 15 frames.
                _boost += .15f;
                BoostFactor = MathHelper.Clamp(_boost, 1, 3f);

                // Descend after hit
                PhysicCollider.LinearVelocity += Vector2.UnitY * .35f;
                PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
                HitCounter++;

                // This is an equality test, so the end-game dialog is added once, on the 200th
                // crash frame, and only when the second wind is spent.
                if(HitCounter == 200 && !IsScndWindAvailable)
                {
                    //If you are dead and your second wind is used up, initate game over dialog
                    vxSceneManager.AddScene(new UI.EndGameDialog(Level));
                }
            }
            else
            {
                // The background ship steers itself from the missiles' mean direction instead of
                // player input.
                if (Level.IsStartBackground)
                {
                    // Background ship, inverse calculate direction from missiles
                    Vector2 CurrentDirectionOfShipMainBack = vxMathHelper.GetRotatedVector(Rotation - MathHelper.PiOver2);
                    MissileAverageVector /= MissileAvgCount;
                    MissileAvgCount = 1;
                    MissileAverageVector.Normalize();
                    CurrentDirectionOfShipMainBack.Normalize();

                    // Pull takes its sign from which side of the ship's heading the missile mean
                    // lies on. d is the dot product times Pull divided by 15: exact alignment with
                    // Pull -1 gives a rotation step of about -0.067 radians.
                    int Pull = MissileAverageVector.X > CurrentDirectionOfShipMainBack.X ? -1 : 1;
                    float d = (Vector2.Dot(CurrentDirectionOfShipMainBack, MissileAverageVector) * Pull) / 15f;
                    reqAIRot = Rotation + d;

                    // Smoothly update ship rotation and direction
                    Rotation = vxMathHelper.Smooth(Rotation, reqAIRot, 4);
                    PhysicCollider.LinearVelocity = vxMathHelper.GetRotatedVector(Rotation - MathHelper.PiOver2) * SpeedFactor;
                    // Resetting the sum to the ship's own heading pairs with MissileAvgCount = 1
                    // above, so the next average starts from one sample.
                    MissileAverageVector = vxMathHelper.GetRotatedVector(Rotation - MathHelper.PiOver2);
                }
                else if (CanStart)
                {
                    // Main ship, movement controls and direction

                    TargetDirection.Normalize();
                    // Moves CurrentDirection by TurnSpeed times its difference from
                    // TargetDirection, sets the body rotation from it, then renormalises it to
                    // unit length. TurnSpeed is 0.0475 at Agility 2.
                    Vector2 direction = CurrentDirection - TargetDirection;
                    CurrentDirection += direction * TurnSpeed;
                    base.PhysicCollider.Rotation = -vxMathHelper.GetRotationFromDirection(-CurrentDirection);
                    CurrentDirection.Normalize();

                    // Velocity is the unit direction times speed and boost. For example, at full
                    // boost with a base speed factor of 40 the speed is 40 × 2 = 80.
                    PhysicCollider.LinearVelocity = BoostFactor * SpeedFactor * CurrentDirection;
                }
            }

            // Update color of trails based on ship's state
            sideTrailL.color = Color.WhiteSmoke * (BoostFactor - 1.25f) * .75f;
            // The side-trail colour scales with BoostFactor − 1.25. At a factor of 2 it is 0.56 of
            // WhiteSmoke, and it shrinks as the boost drains.
            sideTrailR.color = Color.WhiteSmoke * (BoostFactor - 1.25f) * .75f;

            // While boosting, the side trails take a step every other frame, placed 40 units to
            // each side along the rotation vector.
            if (i % 2 == 0 && BoostFactor > 1)
            {
                // Update side trails when boosting
                sideTrailL.thk = vxMathHelper.Smooth(sideTrailL.thk, 1 * BoostFactor, 3);
                sideTrailL.AddStep(Position + vxMathHelper.GetRotatedVector(Rotation) * 40, Rotation);
                sideTrailR.thk = vxMathHelper.Smooth(sideTrailL.thk, 1 * BoostFactor, 3);
                sideTrailR.AddStep(Position - vxMathHelper.GetRotatedVector(Rotation) * 40, Rotation);
            }
            i++;
            // i is incremented between the two checks, so the side-trail test sees the old value
            // and this one sees the new value.
            if (i % 4 == 0)
            {
                // Update main trail
                trail.thk = MathHelper.Clamp(3 * (BoostFactor * BoostFactor) * ThkFactor, 1, 10);
                // Main-trail thickness is 3 × BoostFactor² × ThkFactor, clamped to 1–10. That
                // gives 3 with no boost and 10 at a factor of 2. Each step sits 60 units behind
                // the ship.
                trail.AddStep(Position - vxMathHelper.GetRotatedVector(Rotation + MathHelper.PiOver2) * 60, Rotation);
            }

            // Determine speed factor based on ship's altitude and stats
            float gravity = 1;

            gravity = 1;


            // Base speed is Speed / 3 × 40 plus a small altitude term. Speed 3 gives 40, and an
            // altitude of 100,000 (Y = −200,000) adds 10.
            _speedFactor = gravity * ((((ShipStats.Speed / 3) * 40) + (Altitude / 10000)));

        }

        public void Reset()
        {
            // Loads the new level first, then puts this ship back at the origin: unboosted,
            // kinematic and out of the hit state.
            ExitLevel();
            Position = Vector2.Zero;
            Rotation = 0;
            _boost = 1;
            PhysicCollider.AngularVelocity = 0.0f;
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Kinematic;
            IsHit = false;
            trail.color = Level.ColorPairs[Level.skyindex].Trail;
            HitCounter = 0;

        }
    }
}
