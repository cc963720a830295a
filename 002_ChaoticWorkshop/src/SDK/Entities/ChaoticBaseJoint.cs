/*
 * Links the physics bodies of two other items, body1 and body2, and draws the link between them.
 * While either end is missing, Update runs HandleInputJointCreation: a press near the selected
 * item sets body1, and a release near another accepted item sets body2 and calls CreateJoint.
 * CreateJoint notifies both items and, through PreSave, records their names and ids in the
 * user-data fields. On load, InitisaiseItem keeps the saved struct, and PostFileLoad resolves the
 * two ends from it and calls CreateJoint again. During updates the entity's own small circle
 * follows the midpoint of the ends, and the link is marked failed when either end is Broken. The
 * physics joint itself is held in Joint, which nothing in this class creates.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using FarseerPhysics.Dynamics.Joints;
using VerticesEngine.Input;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Entities
{
    public class ChaoticBaseJoint : ChaoticBaseSandboxEntity
    {
        /// <summary>
        /// Physics joint between the two bodies. It may be null, in which case enabling and
        /// disabling it is skipped.
        /// </summary>
        private Joint _joint;
        /// <summary>
        /// Backing field, written through IsJointFailed so that the joint is disabled at the same
        /// moment.
        /// </summary>
        private bool _isJointFailed;
        /// <summary>
        /// Ends of the link. The link counts as valid only when both are set, and each body is
        /// matched to its item through UserData.
        /// </summary>
        protected FarseerPhysics.Dynamics.Body body1;
        protected FarseerPhysics.Dynamics.Body body2;
        /// <summary>
        /// Source region of the line texture, 1×1 by default, stretched into the drawn line.
        /// </summary>
        protected Rectangle LineTextureLoc;
        protected int CanGetForce;
        /// <summary>
        /// Force divided by Strength tints the sprite line from JointColor toward red; Force equal
        /// to Strength gives pure red.
        /// </summary>
        protected float Force;
        /// <summary>
        /// Length, in simulation units, at which the broken line is drawn.
        /// </summary>
        protected float BrokenDistance;
        /// <summary>
        /// Number of draws since the joint failed. It sets how far the broken line has fallen and
        /// is reset when the simulation stops.
        /// </summary>
        protected float FallOffsetWhenBroken;
        protected bool JointCreationFailed;

        protected Color JointColor = Color.Black;
        /// <summary>
        /// When true and both ends are set, the link is drawn as a thin line in simulation space
        /// for each camera instead of as a sprite line.
        /// </summary>
        protected bool UseLineBatch = true;
        protected int LineThickness = 2;
        protected float Strength = 10f;

        /// <summary>
        /// Direction of the joint.
        /// </summary>
        protected Vector2 Direction = Vector2.UnitX;

        /// <summary>
        /// Prompts shown while no end has been chosen; ErrorMessage replaces FirstMessage when
        /// JointCreationFailed is set.
        /// </summary>
        protected string FirstMessage = "Select the first Item to\nconnect to!";
        protected string ErrorMessage = "Oops, that didn't work. Try again!\nSelect the first Item!";
        protected string SecondMessage = "Now select the second Item\nyou want to connect to!";

        /// <summary>
        /// When false, CreateJoint and Dispose do not notify the connected items, and CreateJoint
        /// skips PreSave.
        /// </summary>
        private bool DoJointHookup = true;

        /// <summary>
        /// Saved data kept from InitisaiseItem so that PostFileLoad can find the ends once all
        /// items are loaded.
        /// </summary>
        private Serialization.ItemStructRev2 itemStruct;

        /// <summary>
        /// The joint class
        /// </summary>
        public Joint Joint
        {
            get { return _joint; }
            set { _joint = value; }
        }

        /// <summary>
        /// Gets or sets the boolean value indicating whether this item has broken down or not.
        /// </summary>
        public bool IsJointFailed
        {
            get { return _isJointFailed; }
            set
            {
                // Every assignment disables the joint when set to true, re-enables it when set to
                // false, and calls OnJointFailure, even if the value is unchanged.
                _isJointFailed = value;
                if(_joint != null)
                {
                    _joint.Enabled = !value;
                }
                OnJointFailure();
            }
        }

        /// <summary>
        /// Fires when <see cref="IsJointFailed"/> is set.
        /// </summary>
        protected virtual void OnJointFailure()
        {

        }

        /// <summary>
        /// Returns the first item connected to the joint.
        /// </summary>
        protected ChaoticBaseSandboxEntity Item1
        {
            get
            {
                // Null when the body is missing or its UserData is not a sandbox entity.
                if (body1 != null && body1.UserData is ChaoticBaseSandboxEntity)
                {
                    return (ChaoticBaseSandboxEntity)body1.UserData;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the second item connected to the joint.
        /// </summary>
        protected ChaoticBaseSandboxEntity Item2
        {
            get
            {
                if (body2 != null && body2.UserData is ChaoticBaseSandboxEntity)
                {
                    return (ChaoticBaseSandboxEntity)body2.UserData;
                }
                return null;
            }
        }

        public override EntityType EntityType
        {
            get { return EntityType.Other; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ChaoticBaseJoint"/> class.
        /// </summary>
        /// <param name="level">Level instance.</param>
        public ChaoticBaseJoint(ChaoticBaseLevelScene level, Vector2 position) : base(level, position, false)
        {
            HasDiagram = false;
            LineTextureLoc = new Rectangle(0, 0, 1, 1);
            // The entity's own collider is a circle of radius 1 and density 1 at its position
            // converted to simulation units; as a sensor it does not block other bodies.
            PhysicCollider = FarseerPhysics.Factories.BodyFactory.CreateCircle(PhysicsSimulation, 1, 1, FarseerPhysics.ConvertUnits.ToSimUnits(Position));
            SetInitialSensorState(true);
            PhysicCollider.Restitution = 0.25f;
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="ChaoticBaseJoint"/> class.
        /// </summary>
        /// <param name="level">Level instance.</param>
        /// <param name="body1">First body in the joint.</param>
        /// <param name="body2">Second body in the joint.</param>
        public ChaoticBaseJoint(ChaoticBaseLevelScene level, Vector2 position, FarseerPhysics.Dynamics.Body body1, FarseerPhysics.Dynamics.Body body2, bool DoJointHookup = true)
            : this(level, position)
        {
            HasDiagram = false;
            // The ends and the hookup flag are set before CreateJoint. OnSimulationStart then runs
            // at once and disposes this item if either body is null.
            this.DoJointHookup = DoJointHookup;
            this.body1 = body1;
            this.body2 = body2;
            CreateJoint();
            OnSimulationStart();
        }

        /// <summary>
        /// Attempts to create a physics joint and hook this item into the entities.
        /// </summary>
        public virtual void CreateJoint()
        {
            // Both connected items are told about this joint before PreSave records their names
            // and ids.
            if (DoJointHookup)
            {
                ChaoticBaseSandboxEntity.GetItem(body1).OnJointHookedUp(this);
                ChaoticBaseSandboxEntity.GetItem(body2).OnJointHookedUp(this);
            }
            if (PhysicCollider != null)
            {
                // Points the collider's UserData back at this entity, so a lookup from the body
                // finds the joint item.
                PhysicCollider.UserData = this;
            }

            if (DoJointHookup)
            {
                this.PreSave();
            }
        }

        public override void PostFileLoad()
        {
            base.PostFileLoad();

            // The first pass matches saved names in UserDefinedData01 and 02. If several items
            // share a name, the last one in SandboxItems wins.
            foreach (ChaoticBaseSandboxEntity item in CurrentLevel.SandboxItems)
            {
                if (item.Name == itemStruct.UserDefinedData01)
                {
                    body1 = item.PhysicCollider;
                }
                if (item.Name == itemStruct.UserDefinedData02)
                {
                    body2 = item.PhysicCollider;
                }
            }

            // The second pass runs only if an end is still missing. It matches item ids against
            // UserDefinedData04 and 05, and it can also overwrite an end that was already found.
            if (body1 == null || body2 == null)
            {

                vxConsole.WriteLine("Second Check...");
                foreach (ChaoticBaseSandboxEntity item in CurrentLevel.SandboxItems)
                {
                    if (item.Id == itemStruct.UserDefinedData04)
                    {
                        body1 = item.PhysicCollider;
                    }
                    if (item.Id == itemStruct.UserDefinedData05)
                    {
                        body2 = item.PhysicCollider;
                    }
                }
            }

            // The third pass compares item names with the values in UserDefinedData04 and 05.
            if (body1 == null || body2 == null)
            {

                vxConsole.WriteLine("Third Check...");
                foreach (ChaoticBaseSandboxEntity item in CurrentLevel.SandboxItems)
                {
                    if (item.Name == itemStruct.UserDefinedData04)
                    {
                        body1 = item.PhysicCollider;
                    }
                    if (item.Name == itemStruct.UserDefinedData05)
                    {
                        body2 = item.PhysicCollider;
                    }
                }
            }

            // If either end is still missing, no hookup happens, and OnSimulationStart later
            // disposes this item.
            if (body1 != null && body2 != null)
            {
                CreateJoint();
            }
        }

        public override void InitisaiseItem(Serialization.ItemStructRev2 itemStruct)
        {
            // Stored before the base call so that the saved ends are available in PostFileLoad.
            this.itemStruct = itemStruct;
            base.InitisaiseItem(itemStruct);
        }

        /// <summary>
        /// Disposes of this item and it's joint.
        /// This should be called when a joint item is deleted from a level.
        /// </summary>
        public override void Dispose()
        {
            // Items are told of the removal only when hookup is enabled and both ends exist.
            if (DoJointHookup && body1 != null && body2 != null)
            {
                ChaoticBaseSandboxEntity.GetItem(body1).OnJointDisposed(this);
                ChaoticBaseSandboxEntity.GetItem(body2).OnJointDisposed(this);
            }
            base.Dispose();
        }

        public override void PreSave()
        {
            // Keys are written only when both ends are set, and each body's UserData is cast to a
            // sandbox entity. Names go to fields 01 and 02 and ids to 04 and 05, matching the
            // lookup passes in PostFileLoad.
            if (IsJointValid)
            {
                UserDefinedData01 = ((ChaoticBaseSandboxEntity)body1.UserData).Name;
                UserDefinedData02 = ((ChaoticBaseSandboxEntity)body2.UserData).Name;
                UserDefinedData04 = ((ChaoticBaseSandboxEntity)body1.UserData).Id;
                UserDefinedData05 = ((ChaoticBaseSandboxEntity)body2.UserData).Id;
            }
            base.PreSave();
        }

        /// <summary>
        /// Determines whether a connected item is accepted. Return <c>true</c> to accept the item.
        /// </summary>
        /// <param name="entity">The target entity in question that wants to connect to this joint.</param>
        /// <param name="PhysicsBodyIndex">Which physics collider the item is connecting on. This corrosponds to the index of <see cref="body1"/> and <see cref="body2"/>.</param>
        public virtual bool JointCriteriaCallback(ChaoticBaseSandboxEntity entity, int PhysicsBodyIndex)
        {
            // HandleInputJointCreation passes 1 for the pressed item and 2 for the released one;
            // this base version accepts every item.
            return true;
        }

        /// <summary>
        /// Converts the mouse's 2D position into a position within the world.
        /// </summary>
        /// <returns></returns>
        protected Vector2 mouseScreenPosToWorldPos()
        {
            // Takes the cursor's offset from the viewport centre, divides it by the zoom and adds
            // the camera position. With an 800×600 viewport, the cursor at (500, 300), zoom 2 and
            // the camera at (100, 0), the result is (150, 0).
            return new Vector2(vxInput.Cursor.X - (vxGraphics.GraphicsDevice.Viewport.Width / 2), vxInput.Cursor.Y - (vxGraphics.GraphicsDevice.Viewport.Height / 2)) / CurrentLevel.ActiveCamera.Zoom + CurrentLevel.ActiveCamera.Position;
        }

        /// <summary>
        /// Handles joint creation.
        /// </summary>
        public virtual void HandleInputJointCreation()
        {
            // Once both ends are set the method does nothing, so an existing link is never picked
            // again.
            if (IsJointValid)
			{
                return;
			}

            #region Message To User

            if (body1 == null && body2 == null)
            {
                if (!JointCreationFailed)
                {
                    CurrentLevel.MessageToUserText = FirstMessage;
                }
                else
                {
                    CurrentLevel.MessageToUserText = ErrorMessage;
                }
            }
            #endregion

            #region Item 1
            // A new press takes the first end only from the level's selected item, and only if
            // that item is within 25 units of the cursor and accepted as end 1. In either case the
            // selection is cleared and OnNewMainInputUp is called.
            if (vxInput.IsNewMainInputDown())
            {
                if (CurrentLevel.SelectedItem != null)
                {
                    ChaoticBaseSandboxEntity Item = CurrentLevel.SelectedItem;
                    Vector2 dist = Item.Position - mouseScreenPosToWorldPos();

                    if (dist.Length() < 25)
                    {
                        if (JointCriteriaCallback(Item, 1))
                        {
                            body1 = Item.PhysicCollider;
                        }
                    }

                    CurrentLevel.SelectedItem.SelectionState = vxSelectionState.None;
                    CurrentLevel.OnNewMainInputUp();
                }
            }
            #endregion

            #region Show Helper Images
            // While the input is held, every item within 25 units of the cursor shows its back
            // image.
            if (vxInput.IsMainInputDown())
			{
                foreach (ChaoticBaseSandboxEntity item in CurrentLevel.SandboxItems)
			    {
                    Vector2 dist = item.Position - mouseScreenPosToWorldPos();

                    if (dist.Length() < 25)
                    {
                        item.IsBackImageVisible = true;
                    }
                }
            }
            #endregion

            #region Item 2
            if (vxInput.IsNewMainInputUp())
            {
                // A release with no first end chosen does nothing.
                if (body1 == null)
			    {
                    return;
			    }

                foreach (ChaoticBaseSandboxEntity item in CurrentLevel.SandboxItems)
                {
                    Vector2 dist = item.Position - mouseScreenPosToWorldPos();

                    if (dist.Length() < 25)
                    {
                        if (JointCriteriaCallback(item, 2))
                        {
                            // Prevents linking an item to itself, or the joint to its own body.
                            // Every item within range on release is tried in turn, so CreateJoint
                            // can run more than once and the last match ends up as body2.
                            if (body1 != item.PhysicCollider && item != this)
                            {
                                body2 = item.PhysicCollider;
                                CurrentLevel.MessageToUserText = "";
                                CreateJoint();
                            }
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Only clears the prompt; the ends are left as they are.
        /// </summary>
        protected void ClearJoint()
        {
            CurrentLevel.MessageToUserText = "";
        }

        public override void Update()
        {
            base.Update();

            HandleInputJointCreation();
            if (IsJointValid)
            {
                // Body positions are in simulation units, so the collider goes to their midpoint
                // directly, while Direction is converted to display units and points from body1 to
                // body2.
                PhysicCollider.Position = Vector2.Add(body1.Position, body2.Position) / 2;
                Direction = FarseerPhysics.ConvertUnits.ToDisplayUnits(Vector2.Subtract(body2.Position, body1.Position));

                if(Item1 != null && Item2 != null)
                {
                    // Either end breaking fails the link, which disables the joint and starts the
                    // falling-line animation in DrawJoint.
                    if (Item1.ItemPhysicalState == ItemPhysicalState.Broken || Item2.ItemPhysicalState == ItemPhysicalState.Broken)
                    {
                        IsJointFailed = true;
                    }
                }
            }

        }

        public bool IsJointValid
		{
            // Checks only that both ends are set, not that a physics joint exists.
            get { return (body1 != null) && (body2 != null); }
		}

        public override void OnNewItemAdded()
        {
            base.OnNewItemAdded();
            // A link added without both ends is removed at once.
            if (IsJointValid == false)
            {
                ClearJoint();
                Dispose();
            }
        }

        protected override void OnSimulationStart()
        {
            if (IsJointValid == false)
            {
                ClearJoint();
                Dispose();
            }

            if (_joint != null)
            {
                // A solution item's joint stays disabled unless the level is in solution test
                // mode.
                if (IsSolutionItem && CurrentLevel.IsSolutionTestMode == false)
                {
                    _joint.Enabled = false;
                }
                else
                {
                    _joint.Enabled = true;
                }
            }

            // Outside test mode and editing, a solution item's link is also marked failed for the
            // run.
            if (IsSolutionItem && CurrentLevel.IsSolutionTestMode == false && CurrentLevel.SimulationStatus != SimulationStatus.Editing)
            {
                IsJointFailed = true;
            }
            
            base.OnSimulationStart();
        }

        protected override void OnSimulationStop()
        {
            base.OnSimulationStop();
            // Resetting IsJointFailed re-enables the joint and calls OnJointFailure; the fall
            // animation restarts from zero at the next failure.
            IsJointFailed = false;
            FallOffsetWhenBroken = 0f;
        }

        /// <summary>
        /// Draws the joint and any other selection handles needed.
        /// </summary>
        public virtual void DrawJoint()
        {
            if (body1 != null)
            {
                // Line-batch drawing uses each camera's simulation projection and view, so body
                // positions are passed in simulation units; the sprite branch works in display
                // units.
                if (UseLineBatch && IsJointValid)
                {
                    for (int i = 0; i < CurrentLevel.Cameras.Count; i++)
                    {
                        vxGraphics.LineBatch.Begin(CurrentLevel.Cameras[i].CastAs<vxCamera2D>().SimProjection, CurrentLevel.Cameras[i].CastAs<vxCamera2D>().SimView);

                        vxGraphics.LineBatch.DrawLine(body1.Position, body2.Position, JointColor);

                        vxGraphics.LineBatch.End();
                    } 
                }
                else
                {
                    Vector2 bodyA = FarseerPhysics.ConvertUnits.ToDisplayUnits(body1.Position);
                    // While the second end has not been chosen, the line runs from the first end
                    // to the cursor.
                    Vector2 bodyB = IsJointValid ? FarseerPhysics.ConvertUnits.ToDisplayUnits(body2.Position) : mouseScreenPosToWorldPos();

                    // When a physics joint exists, its world anchors replace the body positions as
                    // the line ends.
                    if(Joint != null)
                    {
                        bodyA = FarseerPhysics.ConvertUnits.ToDisplayUnits(Joint.WorldAnchorA);
                        bodyB = FarseerPhysics.ConvertUnits.ToDisplayUnits(Joint.WorldAnchorB);
                    }
                    
                    Direction = bodyB - bodyA;
                    var length = Direction.Length();

                    var lineRect = new Rectangle((int)bodyA.X, (int)bodyA.Y, (int)length, LineThickness);

                    if(IsJointFailed)
                    {
                        // The drop grows with the square of the draw count, 9.81 × (n × 0.0835)²,
                        // so the line is 6 units lower after 10 draws and 27 units lower after 20.
                        FallOffsetWhenBroken += 1;
                        var time = 0.0835f;
                        var gravity = 9.81f * ((FallOffsetWhenBroken * time) / 1f) * (FallOffsetWhenBroken * time);
                        lineRect.Y += (int)gravity;

                        // A failed line is drawn at BrokenDistance length instead of the distance
                        // between its ends.
                        lineRect.Width = (int)FarseerPhysics.ConvertUnits.ToDisplayUnits(BrokenDistance);
                    }


                    var color = Color.Lerp(JointColor, Color.Red, Force / Strength);
                    // Asin only gives angles from −π/2 to π/2, so a leftward Direction is
                    // mirrored; for example, (−1, 0) gives asin 0, which becomes π.
                    var rotation = (float)Math.Asin(Direction.Y / Direction.Length());
                    if (Direction.X < 0) { rotation = MathHelper.Pi - rotation; }
                    // A half-strength black shadow is drawn 5 units down and to the right first,
                    // then the coloured line is drawn at the original spot.
                    lineRect.Location += new Point(5);
                    vxGraphics.SpriteBatch.Draw(MainSpriteSheet, lineRect, LineTextureLoc, Color.Black * 0.5f * Alpha,
                        rotation, new Vector2(0, LineTextureLoc.Height / 2), SpriteEffects.None, 0);

                    lineRect.Location -= new Point(5);
                    vxGraphics.SpriteBatch.Draw(MainSpriteSheet, lineRect, LineTextureLoc, color * Alpha,
                        rotation, new Vector2(0, LineTextureLoc.Height / 2), SpriteEffects.None, 0);
                }
            }
        }

        public override void PreDraw(string renderpass)
        {
            // Because && binds tighter than ||, drawing happens for non-solution items, in
            // solution test mode, or while editing.
            if (IsSolutionItem == false ||
                (IsSolutionItem && CurrentLevel.IsSolutionTestMode || CurrentLevel.SimulationStatus == SimulationStatus.Editing))
            {

                DrawSelectionHandles();
                DrawJoint();

            }
        }

        /// <summary>
        /// Sealed and empty, so Draw never draws the base sprite; the link's visuals come from
        /// PreDraw and PostDraw.
        /// </summary>
        public sealed override void Draw(vxCamera camera, string renderpass)
        {
        }

        public override void PostDraw(string renderpass)
        {
            base.PostDraw(renderpass);


            if (IsSolutionItem == false ||
              (IsSolutionItem && CurrentLevel.IsSolutionTestMode || CurrentLevel.SimulationStatus == SimulationStatus.Editing))
            {

                // The diagram sprite sits at the entity's position, fades toward DiaAlphaReq
                // through Smooth with factor 4, and turns with the collider.
                MainDestinationRectangle.Location = Position.ToPoint();
                DiaAlpha = vxMathHelper.Smooth(DiaAlpha, DiaAlphaReq, 4);
                vxGraphics.SpriteBatch.Draw(MainSpriteSheet, MainDestinationRectangle, MainSourceRectangle, Color.White * DiaAlpha, PhysicCollider.Rotation,
TextureSpriteOrigin, SpriteEffect, LayerDepth);


            }

        }
    }
}
