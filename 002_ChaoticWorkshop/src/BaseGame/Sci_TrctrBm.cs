/*
 * Implements a tractor beam. A 64 by 32 pixel emitter body is paired with a separate 64 by 128
 * pixel sensor body, the detector, which finds non-static entities inside the beam. During a run,
 * the detector's collision and separation handlers add entities to and remove them from the
 * entities list. Update pushes each listed entity with a force of 1000 along Direction, then keeps
 * the detector beside the emitter on the side opposite Direction, so caught items are pulled
 * toward the emitter. Outside a run, the detector is parked away by the paper size, and stopping
 * clears the list and the animation.
 */
using System;
using Microsoft.Xna.Framework;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using FarseerPhysics.Controllers;
using FarseerPhysics.Dynamics;
using System.Collections.Generic;
using VerticesEngine;
using VerticesEngine.Graphics.Animation;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Audio;
using VerticesEngine.Audio;

namespace ChaoticWorkshop.BaseGame
{
    [vxRegisterAsSandboxEntity("Tractor Beam", ContentPackType.BaseGame, ItemTypeGroup.Science, 612, 508, 76, 32)]
    public class Sci_TrctrBm : BaseGameSandboxItem
    {
        vxAnimationSprite2D mainAnimation;
        /// <summary>
        /// A separate sensor body defines the beam's catch area so the emitter's own collider stays
        /// solid.
        /// </summary>
        Body detector;
        public static Texture2D distortion;
        float rot = 0;
        /// <summary>
        /// The detector is 2 * detectorOffset tall and its centre sits detectorOffset pixels from
        /// the emitter's centre. Its near edge therefore lines up with the emitter's centre.
        /// </summary>
        int detectorOffset = 64;
        public Sci_TrctrBm(ChaoticBaseLevelScene level, Vector2 position) :
            base(level,  ItemTypes.Sci_TrctrBm, position)
        {
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation,
                FarseerPhysics.ConvertUnits.ToSimUnits(64),
                FarseerPhysics.ConvertUnits.ToSimUnits(32),
                1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));

            detector = BodyFactory.CreateRectangle(PhysicsSimulation,
            FarseerPhysics.ConvertUnits.ToSimUnits(64),
                FarseerPhysics.ConvertUnits.ToSimUnits(detectorOffset * 2),
                1f, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            // As a sensor, the detector reports overlaps without pushing bodies.
            detector.IsSensor = true;

            PhysicCollider.Restitution = 0.0f;

            mainAnimation = new vxAnimationSprite2D(new Rectangle(1239, 451, 128, 160),
                5, 5, 1, Vector2.Zero, 0.21f);


            detector.OnCollision += CharacterOnCollision;
            detector.OnSeparation += HandleOnSeparation;
        }

        private Vector2 Direction = Vector2.UnitY;

        /// <summary>
        /// Holds the entities currently inside the beam. Update reads it and the collision and
        /// separation handlers change it.
        /// </summary>
        private List<vxEntity2D> entities = new List<vxEntity2D>();

        // This method is called when the character collides with another object
        bool CharacterOnCollision(FarseerPhysics.Dynamics.Fixture fixtureA,
            FarseerPhysics.Dynamics.Fixture fixtureB,
            FarseerPhysics.Dynamics.Contacts.Contact contact)
        {
            if (IsFixtureValid(fixtureB) && 
                CurrentLevel.SimulationStatus == SimulationStatus.Running
                && fixtureB.Body.BodyType != BodyType.Static)
            {
                // Body.UserData is cast to the entity that owns the touching body.
                entities.Add((vxEntity2D)fixtureB.Body.UserData);
            }

            return true;
        }

        void HandleOnSeparation(Fixture fixtureA, Fixture fixtureB)
        {
            if (IsFixtureValid(fixtureB) &&
                CurrentLevel.SimulationStatus == SimulationStatus.Running
                && fixtureB.Body.BodyType != BodyType.Static)
            {
                // Leaving the detector removes the entity so it stops receiving the beam force.
                entities.Remove((vxEntity2D)fixtureB.Body.UserData);
            }
        }
        
        public override void Update()
        {
            base.Update();

            // At rotation 0 Direction is (0, -1), and at a quarter turn it is (1, 0). The force
            // follows the emitter's facing as it rotates.
            Direction = new Vector2((float)Math.Sin(PhysicCollider.Rotation),
                -1 * (float)Math.Cos(PhysicCollider.Rotation));

            Direction.Normalize();

            for (int i = 0; i < entities.Count; i++)
            {
                // Entries can be null when a body's UserData was not set, so those are skipped.
                if (entities[i] != null)
                {
                    entities[i].PhysicCollider.ApplyForce(1000 * Direction);
                }
            }

            if(SimulationStatus == SimulationStatus.Running)
            {
                // Subtracting Direction places the detector on the far side from where the force
                // points. At rotation 0 the detector centre is 64 pixels below the emitter and
                // caught items are pushed up toward it.
                detector.Position = PhysicCollider.Position - FarseerPhysics.ConvertUnits.ToSimUnits(Direction * (float)detectorOffset);
                detector.Rotation = PhysicCollider.Rotation;
            }
            else
            {
                // Outside a run the detector is moved away by the full paper-size offset instead
                // of following the emitter.
                detector.Position = PhysicCollider.Position + FarseerPhysics.ConvertUnits.ToSimUnits(CurrentLevel.SandBoxFile.PaperSize.ToVector2());
                detector.Rotation = PhysicCollider.Rotation;
            }
            
        }

        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();
            PlayAnimation(mainAnimation);
        }
        protected override void OnSimulationStop()
        {
            // Cleared before the base stop so no entity from this run is pushed in the next one.
            entities.Clear();
            base.OnSimulationStop();

            StopAnimation();
        }

        public override void DrawDistoriton()
        {
            rot += MathHelper.ToRadians(3);

            // The tint drifts with rot: red stays between about 0.449 and 0.551, and green between
            // about 0.4 and 0.6.
            float tempR = 0.5f + 0.051f * (float)Math.Sin(rot);
            float tempG = 0.5f + 0.1f * (float)Math.Cos(rot * 2f + tempR);

            if (distortion != null)
            {
                // An alpha of 0.0251 draws the distortion sprite very faintly, rotated with the
                // emitter.
                vxGraphics.SpriteBatch.Draw(distortion, Position, null, new Color(tempR, tempG, 0.5f, 0.0251f), Rotation, distortion.Bounds.Size.ToVector2() / 2, Scale, SpriteEffect, LayerDepth);
            }
        }
    }
}
