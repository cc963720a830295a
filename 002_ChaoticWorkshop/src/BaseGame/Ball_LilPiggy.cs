#if ANDROID
using Android.Graphics;
#endif
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.UI.Controls;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;
using FarseerPhysics;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Lil' Pig", ContentPackType.BaseGame, ItemTypeGroup.BallsAndBoxes, textureX: 32, textureY: 128, width: 64, height: 64)]
    public class Ball_LilPiggy : BaseGameSandboxItem
    {
        bool isParticle;

        public Ball_LilPiggy(ChaoticBaseLevelScene level, Vector2 position) :
            this(level, position, false)
        { 
        }

        public Ball_LilPiggy(ChaoticBaseLevelScene level, Vector2 position, bool isParticle) :
            base(level, ItemTypes.Ball_LilPiggy, position, true)
        {
            this.isParticle = isParticle;
            // Radius 32 px (half the 64 px sprite) is converted to sim units, but the position is also converted, so both
            // are in the same space; density 7.5 makes it heavy for its size.
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation, ConvertUnits.ToSimUnits(32f), 7.5f, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0.0f;
            PhysicCollider.OnCollision += new OnCollisionEventHandler(OnEntityCollision);
            // UserData lets collision handlers map the body back to this entity.
            PhysicCollider.UserData = this;
        }

        public override void Update()
        {
            base.Update();

            // Particle copies are removed as soon as the level leaves the running state, even if
            // OnSimulationStop was not reached for this instance.
            if (CurrentLevel.SimulationStatus != SimulationStatus.Running && isParticle)
            {
                MarkForDisposal();
            }
        }

        protected override void OnSimulationStart()
        {
            // Pieces stay static while editing and only fall once the simulation starts.
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            PhysicCollider.BodyType = FarseerPhysics.Dynamics.BodyType.Static;
            base.OnSimulationStop();
            if (isParticle)
            {
                // Disposal comes after base.OnSimulationStop so base cleanup still sees a live
                // entity.
                MarkForDisposal();
            }
        }
    }
}
