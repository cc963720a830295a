/*
 * Implements a balloon that stays static while the level is edited, rises under a constant upward
 * force once the simulation runs, and pops when it touches an Envr_Spikes item or when Temperature
 * exceeds 10. OnSimulationStart makes the body dynamic and records its mass. PopBalloon marks it
 * broken, turns it into a non-colliding sensor and shrinks its mass. OnSimulationStop restores
 * mass, restitution and static state so the next run starts intact. balloonState gates both the
 * lift force and the heat check, so a popped balloon stops rising.
 */
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;

using VerticesEngine;
using VerticesEngine.Audio;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Balloon", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 386, 512, 72, 72)]
    public class Misc_Balloon : BaseGameSandboxItem
    {
        #region Balloon states
        private enum BalloonState
        {
            Normal,
            Popped
        }
        #endregion

        private BalloonState balloonState = BalloonState.Normal;

        public override Vector2 RopeAnchorPoint => Vector2.UnitY * 32f;

        private Color[] Colors = new[]
        {
            Color.Red * 1.25f,
            Color.DeepSkyBlue * 1.25f,
            Color.Lime,
            Color.Purple,
            Color.DeepPink,
        };

        private float initialMass;
        public Misc_Balloon(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, ItemTypes.Misc_Balloon, position, true)
        {
            OnSourceRectangle = new Rectangle(551, 823, 72, 72);

            // Set the physical body
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(48),
                FarseerPhysics.ConvertUnits.ToSimUnits(64),
                1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            // Seeding with the current item count makes the colour repeatable: a balloon added
            // when the level holds 3 items always gets the colour picked by seed 3.
            var randonGenerator = new System.Random(CurrentLevel.SandboxItems.Count);

            // The upper bound of Next is exclusive, so the index stays within 0 to 4 for the five
            // colours.
            DisplayColor = Colors[randonGenerator.Next(0, Colors.Length)];

            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.Restitution = 0.27f;
            PhysicCollider.FixedRotation = true;
            balloonState = BalloonState.Normal;

            IsBreakable = true;

            HasOnTexture = true;

            PhysicCollider.OnCollision += CharacterOnCollision;
        }

        bool CharacterOnCollision(Fixture fixtureA, Fixture fixtureB, FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (IsFixtureValid(fixtureB))
            {
                if (CurrentLevel.SimulationStatus == SimulationStatus.Running)
                {
                    // Body.UserData holds the owning entity, so its ItemType string is compared
                    // with the Envr_Spikes name to decide whether this contact pops the balloon.
                    if (((ChaoticWorkshop.SDK.Entities.ChaoticBaseSandboxEntity)fixtureB.Body.UserData).ItemType == BaseGame.ItemTypes.Envr_Spikes.ToString())
                    {
                        PopBalloon();
                    }
                }
            }

            // Returning true lets the contact resolve whether or not the balloon popped.
            return true;
        }

        private void PopBalloon()
        {
            IsCollidable = false;
            balloonState = BalloonState.Popped;
            ItemPhysicalState = ItemPhysicalState.Broken;
            IsOn = true;
            DoShadows = false;
            PhysicCollider.Restitution = 0f;
            // A near-zero mass keeps the popped remains from noticeably pushing other bodies.
            PhysicCollider.Mass = 0.001f;
            IsSensor = true;

            vxAudioManager.PlaySound(this, BaseGameSoundEffects.BalloonPop);
        }

        protected override void OnSimulationStart()
        {
            balloonState = BalloonState.Normal;

            PhysicCollider.BodyType = BodyType.Dynamic;
            PhysicCollider.FixedRotation = false;
            IsCollidable = true;
            // The mass is captured before any pop shrinks it, so OnSimulationStop can put it back.
            initialMass = PhysicCollider.Mass;

            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            IsCollidable = true;
            PhysicCollider.Restitution = 0.27f;
            PhysicCollider.Mass = initialMass;
            balloonState = BalloonState.Normal;

            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = false;
            IsSensor = false;
            IsOn = false;
            DoShadows = true;
            IsSensor = false;
            base.OnSimulationStop();
        }

        public override void Update()
        {
            // Make the balloon float up
            if (balloonState == BalloonState.Normal)
            {
                PhysicCollider.ApplyForce(new Vector2(0f, -300f));
            }
            // Heat pops the balloon; this check only applies while it is still intact.
            if (balloonState == BalloonState.Normal && Temperature > 10f)
            {
                PopBalloon();
            }

            base.Update();
        }
    }
}
