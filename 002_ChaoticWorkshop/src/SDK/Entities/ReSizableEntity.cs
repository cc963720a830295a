/*
 * A static rectangular sandbox block whose size is edited through four ReSizableHandle bars, one
 * on each side. When a handle is dragged it sets SizeValid to false. The next Draw then rebuilds
 * Width and Height from the handles' positions and moves the block to the new centre with
 * UpdateSizersPositions turned off, so OnPositionUpdate refits the handles and rebuilds the
 * collider through OnResize. An ordinary move keeps that flag on and only slides the handles along
 * with the block. Width and Height are saved in UserDefinedData02 and UserDefinedData03 by PreSave
 * and read back in InitisaiseItem.
 */
using System;
using FarseerPhysics;
using FarseerPhysics.Factories;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Themes;
using ChaoticWorkshop.SDK.Serialization;

namespace ChaoticWorkshop.SDK.Entities
{
    public class ReSizableEntity : ChaoticBaseSandboxEntity
    {
        /// <summary>
        /// Kept anchored at the top-left corner, Position minus half the size, and used as the draw
        /// destination.
        /// </summary>
        public Rectangle RecBounds;
        private ReSizableHandle north, south, east, west;
        /// <summary>
        /// A handle sets this to false when it moves; Draw handles the change once and sets it back
        /// to true.
        /// </summary>
        public bool SizeValid = true;
        /// <summary>
        /// True means a move carries the handles along; it is false only during Draw's resize step.
        /// </summary>
        bool UpdateSizersPositions = true;
        public ReSizableEntity(ChaoticBaseLevelScene level, Vector2 position) : 
            base(level, position, false)
        {
            Width = 64;
            Height = 64;

            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 1, ConvertUnits.ToSimUnits(Position));
            IsSensor = false;

            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            Texture = LevelCriteriaBaseEntity.Texture_Editor_Criteria_Pass;
            Origin = new Vector2(Width / 2f, Height / 2f);
            Alpha_Req = 0.75f;

            north = new ReSizableHandle(CurrentLevel, this, ReSizableOrientation.North);
            south = new ReSizableHandle(CurrentLevel, this, ReSizableOrientation.South);
            east = new ReSizableHandle(CurrentLevel, this, ReSizableOrientation.East);
            west = new ReSizableHandle(CurrentLevel, this, ReSizableOrientation.West);
            RefreshTexture();

            // The block ignores its own handles so they can overlap its edges without colliding.
            PhysicCollider.IgnoreCollisionWith(north.PhysicCollider);
            PhysicCollider.IgnoreCollisionWith(south.PhysicCollider);
            PhysicCollider.IgnoreCollisionWith(east.PhysicCollider);
            PhysicCollider.IgnoreCollisionWith(west.PhysicCollider);
        }

        protected override void OnSimulationStart()
        {
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            base.OnSimulationStart();
            // Set after the base call, so it is the final value when the method returns.
            IsSensor = true;
        }
        protected override void OnSimulationStop()
        {
            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;
            base.OnSimulationStop();
            IsSensor = true;
        }
        protected override void OnPositionUpdate(Vector2 oldPos, Vector2 newPos)
        {
            base.OnPositionUpdate(oldPos, newPos);

            // north stays null until the constructor creates the handles, so a position change
            // before that only updates RecBounds.
            if (north != null)
            {
                if (UpdateSizersPositions)
                {
                    north.ResetSizerPosition();
                    south.ResetSizerPosition();
                    east.ResetSizerPosition();
                    west.ResetSizerPosition();
                }
                else
                {
                    // Resize path: each handle keeps its dragged coordinate, recentres across the
                    // block and takes the block's new length, and then the collider is rebuilt at
                    // the new size.
                    north.ResetSizer();
                    south.ResetSizer();
                    east.ResetSizer();
                    west.ResetSizer();
                    OnResize();
                }
            }

            // Example: Width 64, Height 64 and Position (100,200) give an offset of (32,32), so
            // the bounds start at (68,168).
            Point pos = new Point(Width / 2, Height / 2);
            RecBounds.Location = (Position - pos.ToVector2()).ToPoint();
            MainDestinationRectangle = RecBounds;
        }

        public virtual void OnResize()
        {
            // The rectangle's size is fixed when the body is built, so a new size needs a new
            // body, and the ignore rules for the handles must be applied again.
            PhysicsSimulation.RemoveBody(PhysicCollider);
            PhysicCollider = null;
            PhysicCollider = BodyFactory.CreateRectangle(PhysicsSimulation, ConvertUnits.ToSimUnits(Width), ConvertUnits.ToSimUnits(Height), 1, ConvertUnits.ToSimUnits(Position));
            IsSensor = true;

            PhysicCollider.BodyType = BodyType.Static;
            PhysicCollider.FixedRotation = true;

            PhysicCollider.IgnoreCollisionWith(north.PhysicCollider);
            PhysicCollider.IgnoreCollisionWith(south.PhysicCollider);
            PhysicCollider.IgnoreCollisionWith(east.PhysicCollider);
            PhysicCollider.IgnoreCollisionWith(west.PhysicCollider);
        }

        public override void InitisaiseItem(ItemStructRev2 itemStruct)
        {
            base.InitisaiseItem(itemStruct);
            // A null or empty value keeps the 64 set in the constructor; int.Parse throws on text
            // that is not a number.
            if (itemStruct.UserDefinedData02 != null && itemStruct.UserDefinedData02 != "")
                Width = int.Parse(itemStruct.UserDefinedData02);

            if (itemStruct.UserDefinedData03 != null && itemStruct.UserDefinedData03 != "")
                Height = int.Parse(itemStruct.UserDefinedData03);
        }

        public override void PreSave()
        {
            // Written before base.PreSave so the size is in place when the base save runs.
            UserDefinedData02 = Width.ToString();
            UserDefinedData03 = Height.ToString();
            base.PreSave();
        }

        public void RefreshTexture()
        {
            Texture = DefaultTexture;
            // Built from the collider's first fixture shape, so the picture matches the collider's
            // current size.
            Texture = vxAssetCreator2D.TextureFromShape(PhysicCollider.FixtureList[0].Shape, vxAssetCreator2D.MaterialType.Dirt, DisplayColor);
        }
        public override void Draw(vxCamera camera, string renderpass)
        {
            // Alpha eases toward Alpha_Req by AlphaChnageSteps on every draw.
            Alpha = vxMathHelper.Smooth(Alpha, Alpha_Req, AlphaChnageSteps);

            if (!SizeValid)
            {
                // Example: west at X 0 and east at X 200, both 32 wide, give leftPos 16 and Width
                // 200 − 0 − 32 = 168. The new left edge therefore sits at the west handle's inner
                // edge.
                var leftPos = west.Position.X + west.Width / 2;
                var topPos = north.Position.Y + north.Height / 2;

                Width = (int)(east.Position.X - west.Position.X - east.Width);
                Height = (int)(south.Position.Y - north.Position.Y - south.Height);

                var pos = new Vector2(leftPos, topPos);
                // The size is clamped to at least 32 on each side, so handles dragged past each
                // other cannot make a negative size.
                Width = Math.Max(32, Width);
                Height = Math.Max(32, Height);
                RecBounds = new Rectangle(pos.ToPoint(), new Vector2(Width, Height).ToPoint());
                // Turned off so this Position change takes the ResetSizer and OnResize path, and
                // then restored for ordinary moves.
                UpdateSizersPositions = false;
                Position = RecBounds.Center.ToVector2();
                UpdateSizersPositions = true;
                SizeValid = true;
            }
        }

        public override void PostDraw(string renderpass)
        {
            // The handles remove themselves from the level's SandboxItems, so the block draws
            // their overlays here.
            north.PostDraw(renderpass);
            south.PostDraw(renderpass);
            east.PostDraw(renderpass);
            west.PostDraw(renderpass);
        }
        public override void Dispose()
        {
            // The handles belong to the block and are disposed with it.
            base.Dispose();
            north.Dispose();
            south.Dispose();
            west.Dispose();
            east.Dispose();
        }
    }
}
