/*
 * Fixed-rotation sensor block that sets whatever touches it to twice its own MaxTemperature. It
 * plays a looping flame animation only while the simulation runs. The constructor subscribes
 * PhysicsBody_OnCollision to the body's OnCollision event. OnSimulationStart and OnSimulationStop
 * start and stop the animation after the base class's own handling.
 */
using VerticesEngine;
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics;
using FarseerPhysics.Factories;
using System.Runtime.CompilerServices;
using ChaoticWorkshop.SDK;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;
using VerticesEngine.Graphics.Animation;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// A camp fire that heats up whatever touches it.
    /// </summary>
    [vxRegisterAsSandboxEntity("Camp Fire", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 0, 448, 64, 78)]
    public class Fire_CampFire : BaseGameSandboxItem
    {
        vxAnimationSprite2D mainAnimation;
        public static Rectangle AnimationSprite;
        public float TangentSpeed { get; set; }

        public Fire_CampFire(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Fire_CampFire, position, false)
        {
            // 64×78 pixels, matching the registered sprite size, with density 1.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(78), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            PhysicCollider.FixedRotation = true;
            PhysicCollider.Friction = 1.5f;

            // Starts as a sensor, so touching bodies pass through it while still reporting
            // contacts.
            SetInitialSensorState(true);

            PhysicCollider.OnCollision += PhysicsBody_OnCollision;


            // The animation source is a 320×78 strip of the sprite sheet, five times the 64-pixel
            // body width.
            mainAnimation = new vxAnimationSprite2D(new Rectangle(0, 1422, 320, 78), 5, 1, 5, new Vector2(0, 0), .1f, true, true);

        }

        private bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            // The direct cast requires the touching body's UserData to be a
            // ChaoticBaseSandboxEntity. Any other type makes the cast throw InvalidCastException.
            if(IsFixtureValid(fixtureB))
            {
                ((ChaoticBaseSandboxEntity)fixtureB.Body.UserData).Temperature = 2 * MaxTemperature;
            }
            // Returns true on every contact, whether or not anything was heated.
            return true;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            // Base start handling runs first, then the flame animation begins.
            PlayAnimation(mainAnimation);
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            // The animation stops after the base stop handling, so the fire is still outside a
            // run.
            StopAnimation();
        }
    }
}
