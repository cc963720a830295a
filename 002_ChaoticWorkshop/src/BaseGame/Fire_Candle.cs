/*
 * Sensor block that sets whatever touches it to twice its own MaxTemperature. It plays a flame
 * animation only while the simulation runs. The constructor builds a high-friction body, makes it
 * a sensor and subscribes PhysicsBody_OnCollision to the body's OnCollision event. The simulation
 * start and stop overrides run the base handling first, then play or stop the animation.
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
    /// A candle that heats up whatever touches it.
    /// </summary>
    [vxRegisterAsSandboxEntity("Candle", ContentPackType.BaseGame, ItemTypeGroup.Miscelanous, 65, 453, 64, 79)]
    public class Fire_Candle : BaseGameSandboxItem
    {
        vxAnimationSprite2D mainAnimation;

        public float TangentSpeed { get; set; }



        public Fire_Candle(ChaoticBaseLevelScene level, Vector2 position) : base(level, ItemTypes.Fire_Candle, position, false)
        {
            // 64×78 pixels converted to simulation units, with density 1.
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(64), ConvertUnits.ToSimUnits(78), 1, ConvertUnits.ToSimUnits(Position));
            PhysicCollider.Restitution = 0;
            PhysicCollider.Friction = 1.5f;
            // Starts as a sensor, so bodies pass through while their contacts are still reported.
            SetInitialSensorState(true);

            PhysicCollider.OnCollision += PhysicsBody_OnCollision;
            // TangentSpeed starts at -150.
            TangentSpeed = -150f;


            // The animation source is a 320×78 strip of the sprite sheet, beside the camp fire's
            // strip.
            mainAnimation = new vxAnimationSprite2D(new Rectangle(324, 1422, 320, 78), 5, 1, 5, new Vector2(0, 0), .1f, true, true);


        }

        private bool PhysicsBody_OnCollision(Fixture fixtureA, Fixture fixtureB, Contact contact)
        {
            if (IsFixtureValid(fixtureB))
            {
                // The pattern match leaves bodies whose UserData isn't a ChaoticBaseSandboxEntity
                // untouched instead of throwing.
                if(fixtureB.Body.UserData is ChaoticBaseSandboxEntity item)
                {
                    // Uses the candle's own MaxTemperature. A value of 50, for example, would set
                    // the touched item to 100.
                    item.Temperature = 2 * MaxTemperature;
                }
            }
            // The contact is kept in every case.
            return true;
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            PlayAnimation(mainAnimation);
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            StopAnimation();
        }
    }
}
