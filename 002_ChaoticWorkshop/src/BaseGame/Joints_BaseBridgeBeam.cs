/*
 * Lets the player drag a straight beam between two physics bodies and turns it into a Farseer
 * distance joint that can break under load. HandleInputJointCreation picks or creates a pin at
 * each end and calls CreateJoint, which leaves the joint disabled. OnSimulationStart sets the rest
 * length and enables the joint. DrawJoint reads the force that Update measures, marks the beam
 * failed once that force exceeds Strength, and draws it falling. The start and stop handlers set
 * updateCommand to addEntity or removeEntity, and a subclass's Update reacts to it.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Linq;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;

namespace ChaoticWorkshop.BaseGame
{
    public class Joints_BaseBridgeBeam : ChaoticBaseJoint
    {

        /// <summary>
        /// Largest force seen since the last simulation stop; DrawJoint raises it and writes it to
        /// the on-screen console, and OnSimulationStop resets it to zero.
        /// </summary>
        protected float _maxForce;
        protected Vector2 onDownPos;

        /// <summary>
        /// Typed view of the base Joint; the cast throws if Joint holds any other joint type.
        /// </summary>
        protected DistanceJoint DistanceJoint
        {
            get
            {
                return (DistanceJoint)this.Joint;
            }
            set
            {
                this.Joint = value;
            }
        }

        /// <summary>
        /// One-shot request read by a subclass's Update (see Joints_Bridge_Section), which sets it
        /// back to Nothing after acting on it.
        /// </summary>
        protected UpdateCommand updateCommand = UpdateCommand.Nothing;
        protected Color beamColour = Color.DarkSlateGray;


        public Joints_BaseBridgeBeam(ChaoticBaseLevelScene level, Vector2 position) :
            base(level, position)
        {
            LineThickness = 10;
            JointColor = Color.Transparent;
            LineTextureLoc = new Rectangle(595, 531, 10, 10);
            CurrentLevel.MessageToUserText = FirstMessage;

            // Default breaking threshold, compared against the reaction force in DrawJoint;
            // subclasses such as Joints_Mount raise it.
            Strength = 0.5f;
        }

        public override void CreateJoint()
        {
            // Creates the joint only once, so a repeated call keeps the same joint; it stays
            // disabled until OnSimulationStart enables it.
            if (this.DistanceJoint == null)
            {
                this.DistanceJoint = JointFactory.CreateDistanceJoint(base.PhysicsSimulation, this.body1, this.body2);
            }
            this.Joint.Enabled = false;
            base.CreateJoint();
            CurrentLevel.MessageToUserText = "";
        }

        public override void HandleInputJointCreation()
        {
            // Once both ends are bound, the beam ignores further input.
            if (IsJointValid)
                return;

            //fist
            if (vxInput.IsNewMainInputDown())
            {
                // On press, a selected item within 25 units of the cursor becomes the start body;
                // the selection is cleared either way so the level does not also drag that item.
                if (CurrentLevel.SelectedItem != null)
                {
                    var item = CurrentLevel.SelectedItem;
                    var dist = item.Position - mouseScreenPosToWorldPos();
                    if (dist.Length() < 25)
                    {
                        body1 = item.PhysicCollider;
                        onDownPos = mouseScreenPosToWorldPos();
                    }
                    CurrentLevel.SelectedItem.SelectionState = vxSelectionState.NotSelected;
                    CurrentLevel.OnNewMainInputUp();
                }
                else 
                {
                    // With nothing selected, a new pin is placed under the cursor and used as the
                    // start.
                    var item = CurrentLevel.AddNewItem(nameof(Joints_Bridge_PinJoint), mouseScreenPosToWorldPos());
                    body1 = item.PhysicCollider;
                    onDownPos = mouseScreenPosToWorldPos();
                }
            }

            // While the button is held, every item within 25 units of the cursor shows its back
            // image as a snap hint.
            if (vxInput.IsMainInputDown())
            {
                foreach (var item in CurrentLevel.SandboxItems)
                {
                    var dist = item.Position - mouseScreenPosToWorldPos();
                    if (dist.Length() < 25)
                    {
                        item.IsBackImageVisible = true;
                    }
                }
            }


            //up
            if (vxInput.IsNewMainInputUp())
            {
                // A release with no start body (for example, a press far from the selected item)
                // creates nothing.
                if (body1 == null) return;

                bool isNearItem = false;
                foreach (var item in CurrentLevel.SandboxItems)
                {
                    var dist = item.Position - mouseScreenPosToWorldPos();
                    if (dist.Length() < 25)
                    {
                        isNearItem = true;
                        // The first nearby item that is not the start body becomes the end. If the
                        // only nearby item is the start itself, isNearItem is true but body2 stays
                        // null, so no beam is made.
                        if (body1 != item.PhysicCollider)
                        {
                            body2 = item.PhysicCollider;
                            CurrentLevel.MessageToUserText = "";
                            this.CreateJoint();
                            break;
                        }
                    }
                }

                //did not find end object.
                //so create one
                if (body2 == null && !isNearItem)
                {
                    // A release away from every item creates a new pin at the cursor to serve as
                    // the end.
                    var item = CurrentLevel.AddNewItem(nameof(Joints_Bridge_PinJoint), mouseScreenPosToWorldPos());
                    body2 = item.PhysicCollider;
                    onDownPos = mouseScreenPosToWorldPos();
                    CurrentLevel.MessageToUserText = "";
                    this.CreateJoint();
                }

            }
        }

        
        protected override void OnSimulationStart()
        {
            base.OnSimulationStart();

            if (this.Joint != null)
            {
                if (IsJointValid)
                {
                    // The rest length is taken from the current distance between the ends, so the
                    // joint holds the shape as it was built. For example, ends at (0,0) and (3,4)
                    // give length 5.
                    DistanceJoint.Length = Vector2.Subtract(body1.Position, body2.Position).Length();

                    body1.LinearVelocity = Vector2.Zero;
                    body2.LinearVelocity = Vector2.Zero;

                    body1.AngularVelocity = 0;
                    body2.AngularVelocity = 0;

                    body1.Inertia = 0;
                    body2.Inertia = 0;

                    body1.ResetDynamics();
                    body2.ResetDynamics();
                }

                // CanGetForce is reset to zero so that Update skips force readings until DrawJoint
                // has counted past 30 frames.
                this.Joint.Enabled = true;
                CanGetForce = 0;
                updateCommand = UpdateCommand.addEntity;
            }

            // A beam still missing an end at start is removed from the level.
            if (!IsJointValid)
            {
                ClearJoint();
                Dispose();
            }
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();

            if (IsJointValid)
            {
                // Clears the failure state so a beam that broke during the run is intact again in
                // edit mode.
                this._maxForce = 0;
                this.IsJointFailed = false;
                FallOffsetWhenBroken = 0;

                Joint.Enabled = false;

                if (DistanceJoint != null)
                {
                    // Setting the frequency to 0 makes the Farseer distance joint rigid rather
                    // than springy.
                    DistanceJoint.Frequency = 0f;
                    DistanceJoint.Enabled = false;
                }



                // With the joint enabled and gravity off for both end items, the world is stepped
                // 20 times at 1/60 s, which is one third of a second. This lets the ends move
                // under the joint alone before the joint is disabled again.
                Joint.Enabled = true;
                this.Item1.PhysicCollider.IgnoreGravity = true;
                this.Item2.PhysicCollider.IgnoreGravity = true;

                this.Item1.SimulationStatus = SimulationStatus.Running;
                this.Item2.SimulationStatus = SimulationStatus.Running;
                this.Item1.SimulationStatus = SimulationStatus.Stopped;
                this.Item2.SimulationStatus = SimulationStatus.Stopped;

                this.Item1.SimulationStatus = SimulationStatus.Running;
                this.Item2.SimulationStatus = SimulationStatus.Running;
                for (int i = 0; i < 20; i++)
                {
                    this.PhysicsSimulation.Step((1.0f / 60.0f));
                }

                Joint.Enabled = false;
                this.Item1.PhysicCollider.IgnoreGravity = false;
                this.Item2.PhysicCollider.IgnoreGravity = false;
                this.Item1.SimulationStatus = SimulationStatus.Stopped;
                this.Item2.SimulationStatus = SimulationStatus.Stopped;

                // Asks the subclass Update to take down any extra physics bodies it made at start.
                updateCommand = UpdateCommand.removeEntity;
            }

            

        }

        public override void Update()
        {
            base.Update();

            if (this.IsJointValid)
            {
                // Keeps the beam's own collider at the midpoint of its two ends. For example, ends
                // at (2,0) and (4,2) place it at (3,1).
                PhysicCollider.Position = (body1.Position + body2.Position) / 2f;
            }

            if (this.DistanceJoint != null)
            {
                // The reaction force is read only after more than 30 drawn frames since start, so
                // the first frames of a run never set Force.
                if (CanGetForce > 30)
                {
                    //get force value
                    Force = DistanceJoint.GetReactionForce(vxTime.ElapsedTime).Length();
                }


                // Outside a running simulation, Force is zeroed, so the beam draws in its base
                // colour and cannot fail.
                if (CurrentLevel.SimulationStatus != SimulationStatus.Running)
                {
                    Force = 0;
                }
            }
        }

        public override void Dispose()
        {
            // The distance joint is removed from the world before base disposal so no joint is
            // left attached to the end bodies.
            if (this.DistanceJoint != null)
                this.PhysicsSimulation.RemoveJoint(this.DistanceJoint);
            
            base.Dispose();
        }

        public override void DrawJoint()
        {
            if (this.body1 != null)
            {
                Vector2 start = ConvertUnits.ToDisplayUnits(this.body1.Position);
                // Until both ends are bound, the free end follows the cursor, so the beam
                // stretches while being dragged.
                Vector2 end = this.IsJointValid ? ConvertUnits.ToDisplayUnits(this.body2.Position) : mouseScreenPosToWorldPos();
                Direction = end - start;
                float distance = Direction.Length(); 

                if (this.DistanceJoint != null)
                {
                    _maxForce = Math.Max(Force, _maxForce);

                    vxConsole.WriteToScreen(this.Id, "F=" + Force.ToString() + " Fmax=" + _maxForce.ToString());

                    // Failure latches on the first frame Force exceeds Strength. The display
                    // length at that moment is kept so the falling beam keeps its size.
                    if (Force > Strength && !IsJointFailed)
                    {
                        IsJointFailed = true;
                        this.BrokenDistance = distance;
                    }

                    CanGetForce ++;
                }

                Rectangle rectangle = new Rectangle((int)start.X, (int)start.Y, (int)distance, LineThickness);

                if (IsJointFailed)
                {
                    FallOffsetWhenBroken++;

                    var time = 0.0835f;
                    // Drop offset grows with the square of the frame count since failure. For
                    // example, after 10 frames, 9.81 × (10 × 0.0835)² ≈ 6.8, so the rectangle
                    // moves down 6.
                    var fallingVelocity = 9.81f * (this.FallOffsetWhenBroken * time) * (this.FallOffsetWhenBroken * time);
                    rectangle.Y += (int)fallingVelocity;

                    rectangle.Width = (int)this.BrokenDistance;
                }

                // Blends from beamColour toward red as Force approaches Strength. For example, a
                // force of 0.25 against a strength of 0.5 gives the halfway colour.
                Color colour = Color.Lerp(beamColour, Color.Red, this.Force / this.Strength);

                // Angle from the arcsine of the unit Y component, mirrored when the beam points
                // left. For example, Direction (-1,0) gives asin 0 = 0, which becomes Pi.
                float rotationForThisFrame = (float)Math.Asin(Direction.Y / Direction.Length());
                if (Direction.X < 0)
                {
                    rotationForThisFrame = MathHelper.Pi - rotationForThisFrame;
                }

                // A half-alpha black copy is drawn 5 pixels down and right as a shadow, then the
                // rectangle is moved back for the coloured beam.
                rectangle.Location += new Point(5);
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet,
                rectangle,
                LineTextureLoc,
                Color.Black * 0.5f * Alpha,
                rotationForThisFrame, new Vector2(0, LineTextureLoc.Height / 2),
                SpriteEffects.None, 0);

                rectangle.Location -= new Point(5);
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet,
                rectangle,
                LineTextureLoc,
                colour * Alpha,
                rotationForThisFrame, new Vector2(0, LineTextureLoc.Height / 2),
                SpriteEffects.None, 0);

                // A 16×16 pin cap is drawn centred on each end (origin 8,8) over the beam.
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, 
                    new Rectangle((int)start.X, (int)start.Y, 16, 16), 
                    new Rectangle(592, 512, 16, 16), Color.White, 
                    0, new Vector2(8), SpriteEffects.None, 0);

                vxGraphics.SpriteBatch.Draw(MainSpriteSheet,
                    new Rectangle((int)end.X, (int)end.Y, 16, 16),
                    new Rectangle(592, 512, 16, 16), Color.White,
                    0, new Vector2(8, 8), SpriteEffects.None, 0);
            }

            base.DrawJoint();
        }

        /// <summary>
        /// Requests passed from the start and stop handlers to Update.
        /// </summary>
        protected enum UpdateCommand
        {
            addEntity,
            removeEntity,
            Nothing,
        };
    }
}
