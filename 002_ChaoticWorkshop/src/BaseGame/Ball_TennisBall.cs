/*
 * Defines a light, bouncy sandbox ball that can also be spawned as a temporary particle. The
 * particle flag, set only through the three-argument constructor, skips the creation animation. It
 * also makes the ball dispose itself when the simulation stops or when an update finds the
 * simulation not running. Collisions cycle through three hit sounds by bounce count, with volume
 * scaled by acceleration.
 */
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
    [vxRegisterAsSandboxEntity("Tennis Ball", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, 0, 160, 32, 32)]
    public class Ball_TennisBall : BaseGameSandboxItem
    {
        /// <summary>
        /// Placed items use this overload, which never makes a particle.
        /// </summary>
        public Ball_TennisBall(ChaoticBaseLevelScene level, Vector2 position) : this(level, position, false) { }

        private bool isParticle;

        public Ball_TennisBall(ChaoticBaseLevelScene level, Vector2 position, bool isParticle) : base(level, ItemTypes.Ball_TennisBall, position, true) {
            this.isParticle = isParticle;
            this.DoCreationAnimation = !isParticle;


            // Radius 0.375 and density 1, against the bowling ball's 0.75 and 5, with restitution
            // 0.65 so it bounces much more.
            this.physicCollider = BodyFactory.CreateCircle(this.PhysicsSimulation, 0.375f, 1f, ConvertUnits.ToSimUnits(this.Position), null);
            // Storing the entity as UserData lets other collision handlers cast the body back to
            // this sandbox item.
            this.physicCollider.UserData = this;
            this.physicCollider.Restitution = 0.65f;
            this.physicCollider.OnCollision += this.OnEntityCollision;
        }

        public override bool OnEntityCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            this.BounceCount = this.BounceCount + 1;
            if (this.Acceleration.Length() > 0.0f)
            {
                switch (this.BounceCount % 3)
                {
                    case 1:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit1, this.Acceleration.Length() / 10f, 0.0f, true);
                        break;
                    case 2:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit2, this.Acceleration.Length() / 10f, 0.0f, true);
                        break;
                    default:
                        vxAudioManager.PlaySound(this, BaseGameSoundEffects.TennisBallHit3, this.Acceleration.Length() / 10f, 0.0f, true);
                        break;
                }
            }
            return true;
        }

        public override void Update()
        {
            base.Update();

            // A particle is removed here as well as in OnSimulationStop, so any update that runs
            // while the simulation is not running also disposes it.
            if (this.CurrentLevel.SimulationStatus != SimulationStatus.Running && isParticle)
            {
                this.MarkForDisposal();
            }
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            if (isParticle)
            {
                this.MarkForDisposal();
            }
        }
    }
}
