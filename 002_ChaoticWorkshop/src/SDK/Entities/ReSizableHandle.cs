/*
 * A drag bar on one side of a ReSizableEntity. The constructor stretches it along that side, picks
 * the outward DragDirection, builds a static sensor body and removes the handle from the level's
 * SandboxItems, so the owning block calls its PostDraw and Dispose. Each Update compares Position
 * with PreviousPosition along the drag axis; any change sets the owner's SizeValid to false, and
 * the owner's Draw then recomputes its size. ResetSizerPosition puts the bar flush against the
 * block after a plain move, while ResetSizer only realigns it and matches its length after a
 * resize.
 */
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.ContentManagement;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Particles;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;
using ChaoticWorkshop.SDK.Serialization;

namespace ChaoticWorkshop.SDK.Entities
{
    public class ReSizableHandle : ChaoticBaseSandboxEntity
    {
        /// <summary>
        /// Points outward from the block's centre on this handle's side and places the handle
        /// relative to the block.
        /// </summary>
        private Vector2 DragDirection = Vector2.UnitX;

        private ReSizableEntity resize;
        private ReSizableOrientation orientation;

        /// <summary>
        /// Counts GetDiff evaluations; while it is zero, the difference is measured even outside
        /// Editing.
        /// </summary>
        private int set;
        public ReSizableHandle(ChaoticBaseLevelScene level, ReSizableEntity resize, ReSizableOrientation orientation) : 
            base(level, Vector2.Zero, false)
        {
            this.resize = resize;

            // 32 is the bar's thickness; its length along the side is taken from the block in the
            // switch below.
            Width = 32;
            Height = 32;

            this.orientation = orientation;
            switch (orientation)
            {
                case ReSizableOrientation.North:
                    Width = resize.Width;
                    DragDirection = -Vector2.UnitY;
                    break;
                case ReSizableOrientation.South:
                    Width = resize.Width;
                    DragDirection = Vector2.UnitY;
                    break;
                case ReSizableOrientation.East:
                    Height = resize.Height;
                    DragDirection = Vector2.UnitX;
                    break;
                case ReSizableOrientation.West:
                    Height = resize.Height;
                    DragDirection = -Vector2.UnitX;
                    break;
                default:
                    break;
            }

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 1, ConvertUnits.ToSimUnits(Position));

            IsSensor = true;

            PhysicCollider.FixedRotation = true;
            PhysicCollider.BodyType = BodyType.Static;
            // Lets code that holds the body find this handle.
            PhysicCollider.UserData = this;

            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, default(vxAssetCreator2D.MaterialType), Color.Purple * 2f);
            Origin = Texture.Bounds.Size.ToVector2() / 2;

            // A first placement 64 units out, for example (164,100) for East on a block at
            // (100,100); ResetSizerPosition replaces it whenever the block moves.
            Position = resize.Position + DragDirection * 64;

            // Taken out of the level's own item list, so the owning block alone drives this
            // handle's drawing and disposal.
            CurrentLevel.SandboxItems.Remove(this);
        }

        public void ResetSizerPosition()
        {
            switch (orientation)
            {
                case ReSizableOrientation.North:
                    // Example: block Height 64 and handle Height 32 give an offset of −(32+16) =
                    // −48 in Y, so the bar's inner edge touches the block's top. Odd sizes are
                    // truncated by the integer division.
                    Position = resize.Position + DragDirection * (resize.Height / 2 + Height / 2);
                    break;
                case ReSizableOrientation.South:
                    Position = resize.Position + DragDirection * (resize.Height / 2 + Height / 2);
                    break;
                case ReSizableOrientation.East:
                    Position = resize.Position + DragDirection * (resize.Width / 2 + Width / 2);
                    break;
                case ReSizableOrientation.West:
                    Position = resize.Position + DragDirection * (resize.Width / 2 + Width / 2);
                    break;
                default:
                    break;
            }
        }

        public void ResetSizer()
        {
            switch (orientation)
            {
                case ReSizableOrientation.North:
                    // Keeps the dragged Y, recentres on the block's X and takes the block's width.
                    Position = new Vector2(resize.Position.X, Position.Y);
                    Width = resize.Width;
                    break;
                case ReSizableOrientation.South:
                    Position = new Vector2(resize.Position.X, Position.Y);
                    Width = resize.Width;
                    break;
                case ReSizableOrientation.East:
                    Position = new Vector2(Position.X, resize.Position.Y);
                    Height = resize.Height;
                    break;
                case ReSizableOrientation.West:
                    Position = new Vector2(Position.X, resize.Position.Y);
                    Height = resize.Height;
                    break;
                default:
                    break;
            }
        }

        public float GetDiff()
        {
            float diff = 0;
            // Measured only while Editing, or on the very first call. PreviousPosition minus
            // Position is positive for a move up or left; callers use only its size.
            if (CurrentLevel.SimulationStatus == SimulationStatus.Editing || set == 0)
            {
                set++;
                switch (orientation)
                {
                    case ReSizableOrientation.North:
                    case ReSizableOrientation.South:
                        diff = (PreviousPosition - Position).Y;
                        break;
                    case ReSizableOrientation.East:
                    case ReSizableOrientation.West:
                        diff = (PreviousPosition - Position).X;
                        break;
                    default:
                        break;
                }
            }
            return diff;
        }

        public override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
            SelectionState = vxSelectionState.NotSelected;
            startPos = Position;
        }

        Vector2 startPos;
        public override void Update()
        {
            // Releasing the main input drops the selection.
            if (vxInput.IsMainInputUp())
            {
                SelectionState = vxSelectionState.NotSelected;
            }

            // Any movement along the drag axis makes the owner rebuild its size on its next Draw.
            if (Math.Abs(GetDiff()) > 0)
                resize.SizeValid = false;

            base.Update();

            // Shows the selection state on the screen console every update.
            vxConsole.WriteToScreen(this, SelectionState);

            // In File game mode the handle is pinned to the position recorded in OnFirstUpdate,
            // which undoes any move made during base.Update.
            if (CurrentLevel.GamePlayType == vxStartGameMode.File)
                Position = startPos;
        }

        protected override void OnPositionUpdate(Vector2 oldPos, Vector2 newPos)
        {
            base.OnPositionUpdate(oldPos, newPos);
        }

        public override void OnUnSelected()
        {
            // Regenerates the owner's texture when the drag ends, so it matches the rebuilt
            // collider.
            if (resize != null)
                resize.RefreshTexture();
        }

        vxCamera camera;
        public override void Draw(vxCamera camera, string renderpass)
        {
            // Only stores the camera; the visible bar is drawn in PostDraw.
            this.camera = camera;
        }

        public override void PostDraw(string renderpass)
        {
            if (resize == null) return;
            Alpha_Req = 0.75f;

            if (CurrentLevel.SimulationStatus == SimulationStatus.Editing)
            {
                // The source region is taller than it is wide and is drawn at half Scale; north
                // and south bars are turned −90° so it lies along their horizontal side.
                var source = new Rectangle(240, 0, 72, 216);

                Origin = new Vector2(source.Width / 2, source.Height / 2);
                Rotation = orientation == ReSizableOrientation.North || orientation == ReSizableOrientation.South ? -MathHelper.PiOver2 : 0;
                // Drawn at half opacity while the handle is active and at a quarter otherwise,
                // scaled by the eased Alpha.
                SpriteBatch.Draw(vxGUITheme.SpriteSheet, Position, source, DisplayColor * Alpha * (SelectionState == vxSelectionState.Active ? 0.5f : 0.25f), 
                    Rotation, Origin, Scale / 2, SpriteEffect, LayerDepth);
            }
        }
    }
}
