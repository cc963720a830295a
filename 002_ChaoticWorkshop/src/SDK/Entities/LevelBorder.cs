/*
 * Builds the frame around a level: a playable rectangle, four background rectangles filling a
 * paper-sized margin, a closed physics loop around the play area, and a title block in the
 * bottom-right corner. The constructor computes all of this geometry once and hands the whole
 * scene rectangle to the level theme. Draw fades the margin background depending on whether the
 * simulation is running, then outlines the physics loop. SetTitleBoxSize fetches the fonts and
 * measures and places the title-block boxes. It has to run before DrawBlockText or
 * DrawTitleBoxBorder use those boxes, which is why DrawTitleBlockText calls it each time.
 */
using ChaoticWorkshop.SDK.UI;
using FarseerPhysics;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Factories;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.Entities
{
    public class LevelBorder
    {
        public ChaoticBaseLevelScene CurrentLevel;
        private vxEngine Engine;
        private World physicsSimulation;

        /// <summary>
        /// The loop body created in the constructor and exposed as PhysicsBody. Remove and Reset
        /// take it out of the world, but neither one recreates it.
        /// </summary>
        private Body _anchor;

        private Rectangle TopRec;
        private Rectangle LeftRec;
        private Rectangle RightRec;
        private Rectangle BottomRec;

        /// <summary>
        /// A blank texture, tiled over the four margin rectangles by DrawBorderBackground.
        /// </summary>
        private Texture2D PlayTexture;

        private Rectangle TitleBox;
        private Rectangle RevBox;
        private Rectangle LvlNumberBox;
        private Rectangle LvlSizeBox;

        private SpriteFont TtlBlkTinyFont;
        private SpriteFont TtlBlkFont;

        public Body PhysicsBody { get { return _anchor; } }

        /// <summary>
        /// Covers the play area plus the paper margin on every side.
        /// </summary>
        public Rectangle SceneRectangle { get; private set; }

        /// <summary>
        /// Leaves out the top 64 pixels of the requested height; TopRec covers that strip instead.
        /// </summary>
        public Rectangle PlayArea { get; private set; }

        /// <summary>
        /// With zero offsets, the physics loop matches Width × Height exactly.
        /// </summary>
        public LevelBorder(ChaoticBaseLevelScene scene, int Width, int Height) : this(scene, Width, Height, Vector4.Zero) { }

        /// <summary>
        /// Eased every Draw toward 0 while the simulation runs and toward 0.35 otherwise. The
        /// background uses 1 − Alpha.
        /// </summary>
        private float Alpha = 1;

        /// <summary>
        /// Padding in unscaled pixels around title-block text; it is used for both measuring and
        /// drawing.
        /// </summary>
        private Vector2 TtlBlkPding = new Vector2(2);
        private float TtlBlkScale = 0.75f;
        private Color TtlBlkColour = Color.White * 0.5f;
        private float TitleBlockAlpha = 1f;
        private string[] text = new string[] { "1", "2", "3", "4" };
        /// <summary>
        /// Creates the border around the play area and its physics loop.
        /// </summary>
        /// <param name="scene">The scene this border will belong to</param>
        /// <param name="Width">How wide in pixels this border will be.</param>
        /// <param name="Height">How tall in pixels this border will be.</param>
        /// <param name="OffSets">X offsets the right edge, Y the bottom edge, Z the top edge and W the left edge of the physics loop</param>
        public LevelBorder(ChaoticBaseLevelScene scene, int Width, int Height, Vector4 OffSets)
        {
            CurrentLevel = scene;
            Engine = scene.Engine;
            physicsSimulation = scene.PhysicsSimulation;

            // Halved as floats so that odd sizes keep the .5 for the physics vertices.
            float halfWidth = Width / 2f;
            float halfHeight = Height / 2f;
            float XOliX = OffSets.X;
            float XOliY = OffSets.Y;
            float YOliX = OffSets.Z;
            float YOliY = OffSets.W;

            // Half of the paper size on each axis, used as the margin width on each side.
            Vector2 paperSize = new Vector2(CurrentLevel.SandBoxFile.PaperSize.X / 2, CurrentLevel.SandBoxFile.PaperSize.Y / 2);

            // Example: Width 800 and Height 600 give (−400, −236, 800, 536), since −300 + 64 =
            // −236. −Width / 2 is integer division, so Width 801 gives −400.
            this.PlayArea = new Rectangle(-Width / 2, -Height / 2 + 64, Width, Height - 64);
            // Example with an 800×600 level and a half-paper of (100, 100): TopRec is (−500, −400,
            // 1000, 164). Its bottom lands at −236, which is PlayArea's top, because the height
            // includes the 64-pixel strip.
            this.TopRec = new Rectangle((int)(-Width / 2 - paperSize.X), (int)(-Height / 2 - paperSize.Y), (int)(Width + paperSize.X * 2), (int)(paperSize.Y + 64));
            // Left and right strips span only the play area's height, between the top and bottom
            // strips, so none of the four rectangles overlap.
            this.LeftRec = new Rectangle((int)(-Width / 2 - paperSize.X), -Height / 2 + 64, (int)paperSize.X, Height - 64);
            this.RightRec = new Rectangle(Width / 2, -Height / 2 + 64, (int)paperSize.X, Height - 64);
            // Starts at Height / 2, which is PlayArea.Bottom (−236 + 536 = 300 in the example).
            this.BottomRec = new Rectangle((int)(-Width / 2 - paperSize.X), Height / 2, (int)(Width + paperSize.X * 2), (int)paperSize.Y);
            // In the example this is (−500, −400, 1000, 800), since BottomRec.Bottom is 400.
            this.SceneRectangle = new Rectangle(LeftRec.Left, TopRec.Top, TopRec.Width, BottomRec.Bottom - TopRec.Top);
            PlayTexture = vxInternalAssets.Textures.Blank;

            // Corners are built in pixels and converted to simulation units. In order they are
            // left/bottom, right/bottom, right/top, left/top, each moved by its offset; the loop
            // closes back to the first corner.
            Vertices vertices = new Vertices(4);
            vertices.Add(ConvertUnits.ToSimUnits(new Vector2(-halfWidth + YOliY, halfHeight + XOliY)));
            vertices.Add(ConvertUnits.ToSimUnits(new Vector2(halfWidth + XOliX, halfHeight + XOliY)));
            vertices.Add(ConvertUnits.ToSimUnits(new Vector2(halfWidth + XOliX, -halfHeight + YOliX)));
            vertices.Add(ConvertUnits.ToSimUnits(new Vector2(-halfWidth + YOliY, -halfHeight + YOliX)));
            _anchor = BodyFactory.CreateLoopShape(physicsSimulation, vertices);
            // Put in category 1 and set to collide with every category, so anything inside hits
            // the loop.
            _anchor.CollisionCategories = Category.Cat1;
            _anchor.CollidesWith = Category.All;

            // The theme gets the full scene rectangle, margins included, not just the play area.
            CurrentLevel.LevelTheme.Init(Engine, SceneRectangle);
        }

        public void Remove()
        {
            physicsSimulation.RemoveBody(_anchor);
        }

        /// <summary>
        /// Does exactly what Remove does.
        /// </summary>
        public void Reset()
        {
            physicsSimulation.RemoveBody(_anchor);
        }

        public void Draw()
        {
            // While running, the background's opacity approaches 0.75 black; while stopped, it
            // approaches 0.75 × 0.65 ≈ 0.49.
            Alpha = vxMathHelper.Smooth(Alpha, CurrentLevel.SimulationStatus == SimulationStatus.Running ? 0 : 0.35f, 5f);

            // The camera's View matrix places the rectangles in world pixels. LinearWrap lets the
            // oversized source rectangles tile the texture.
            vxGraphics.SpriteBatch.Begin("Border.DrawBackground", SpriteSortMode.Deferred, null, SamplerState.LinearWrap, null, null, null, CurrentLevel.ActiveCamera.View);
            DrawBorderBackground(PlayTexture, Color.Black * 0.75f * (1 - Alpha));
            vxGraphics.SpriteBatch.End();

            // Uses the simulation-unit projection and view because the fixture shape's vertices
            // are in simulation units.
            vxGraphics.LineBatch.Begin(CurrentLevel.ActiveCamera.SimProjection, CurrentLevel.ActiveCamera.SimView);
            // Only the first fixture is drawn; the constructor gives the body a single loop shape.
            vxGraphics.LineBatch.DrawLineShape(_anchor.FixtureList[0].Shape, Color.White);
            vxGraphics.LineBatch.End();
        }

        private Rectangle GetTitleBlockSize(String Title, String Text)
        {
            // The width is three paddings plus the text width plus one line spacing; the title's
            // width is ignored. Example: padding 2, text 100 and line spacing 20 give 126, then
            // scaling by 0.75 and truncating gives 94.
            int Width = (int)(TtlBlkPding.X * 2 + TtlBlkFont.MeasureString(Text).X + TtlBlkPding.X) + TtlBlkFont.LineSpacing;
            int Height = (int)(TtlBlkTinyFont.MeasureString(Title).Y + TtlBlkFont.MeasureString(Text).Y);
            // Returned at the origin; callers set Location afterwards.
            return new Rectangle(0, 0, (int)(Width * TtlBlkScale), (int)(Height * TtlBlkScale));
        }

        private void DrawBlockText(String Title, String Text, Rectangle rectangle)
        {
            // Eased on every call, so the four calls from DrawTitleBlockText move it four steps
            // per frame. DrawTitleBoxBorder also reads the resulting colour.
            TitleBlockAlpha = vxMathHelper.Smooth(TitleBlockAlpha, CurrentLevel.SimulationStatus == SimulationStatus.Running ? 0 : 0.5f, 8f);
            TtlBlkColour = Color.White * TitleBlockAlpha;
            // Drawn with ViewerFont, the same font SetTitleBoxSize assigns to TtlBlkTinyFont, so
            // measurement and drawing match.
            vxGraphics.SpriteBatch.DrawString(vxInternalAssets.Fonts.ViewerFont, Title, rectangle.Location.ToVector2() + TtlBlkPding,
                TtlBlkColour, 0, Vector2.Zero, TtlBlkScale, SpriteEffects.None, 0);
            // The text is indented five more paddings and placed below the scaled title height
            // plus one padding.
            vxGraphics.SpriteBatch.DrawString(TtlBlkFont, Text, rectangle.Location.ToVector2() + TtlBlkPding + new Vector2(TtlBlkPding.X * 5, TtlBlkTinyFont.MeasureString(Title).Y * TtlBlkScale + TtlBlkPding.Y),
                TtlBlkColour, 0, Vector2.Zero, TtlBlkScale, SpriteEffects.None, 0);
        }

        private bool ShowLevelText()
        {
            // Shows the level number only for levels started from a file outside the workshop;
            // otherwise the author is shown.
            return CurrentLevel.GamePlayType == vxStartGameMode.File && !CurrentLevel.IsWorkshop;
        }

        public void SetTitleBoxSize()
        {
            // GetTitleBlockSize measures with these fonts, so they have to be assigned before any
            // box is sized.
            TtlBlkFont = vxGUITheme.Fonts.Font;
            TtlBlkTinyFont = vxInternalAssets.Fonts.ViewerFont;
            //Size of Box in the bottom right area 
            LvlSizeBox = GetTitleBlockSize("Size", PlayArea.Width + "x" + PlayArea.Height);
            // The size box is pinned to the bottom-right corner of the play area.
            LvlSizeBox.Location = new Point(PlayArea.Right - LvlSizeBox.Width, PlayArea.Bottom - LvlSizeBox.Height);

            if (ShowLevelText())
            {
                LvlNumberBox = GetTitleBlockSize("Level #", "Level " + CurrentLevel.LevelNumber);
                // The number or author box sits just left of the size box, on the same bottom row.
                LvlNumberBox.Location = new Point(PlayArea.Right - LvlNumberBox.Width - LvlSizeBox.Width, PlayArea.Bottom - LvlNumberBox.Height);
            }
            else
            {
                LvlNumberBox = GetTitleBlockSize("Author:", CurrentLevel.Author);
                LvlNumberBox.Location = new Point(PlayArea.Right - LvlNumberBox.Width - LvlSizeBox.Width, PlayArea.Bottom - LvlNumberBox.Height);
            }

            // Sized from the fixed text "A-1", while DrawTitleBlockText draws SandBoxFile.Revision
            // in it, so the box width doesn't depend on the revision text.
            RevBox = GetTitleBlockSize("Rev", "A-1");
            // The revision box sits above the size box, and the title box sits left of it, above
            // the number row.
            RevBox.Location = new Point(PlayArea.Right - RevBox.Width, PlayArea.Bottom - RevBox.Height - LvlSizeBox.Height);
            TitleBox = GetTitleBlockSize("Title", CurrentLevel.Title);
            TitleBox.Location = new Point(PlayArea.Right - RevBox.Width - TitleBox.Width, PlayArea.Bottom - TitleBox.Height - LvlNumberBox.Height);

            //Small Width
            if (TitleBox.X < LvlNumberBox.X)
            {
                LvlNumberBox.Location = new Point(TitleBox.X, LvlNumberBox.Y);
            }
            else //Big Width
            {
                TitleBox.Location = new Point(LvlNumberBox.X, TitleBox.Y);
            }
        }

        public void DrawTitleBlockText()
        {
            // Recomputed on every call, so a changed title, author or level number resizes the
            // block.
            SetTitleBoxSize();
            DrawBlockText("Title", CurrentLevel.Title, TitleBox);
            DrawBlockText("Rev", CurrentLevel.SandBoxFile.Revision, RevBox);
            if (ShowLevelText())
            {
                DrawBlockText("Level #", "Level " + CurrentLevel.LevelNumber, LvlNumberBox);
            }
            else
                DrawBlockText("Author:", CurrentLevel.Author, LvlNumberBox);
            DrawBlockText("Size", PlayArea.Width + "x" + PlayArea.Height, LvlSizeBox);
        }

        public void DrawTitleBoxBorder()
        {
            // Draws the block's top edge from TitleBox to the play area's right edge and its left
            // edge down to the bottom. The following lines draw the dividers at the revision and
            // size boxes and the top of the number row.
            vxGraphics.LineBatch.DrawLine(TitleBox.Location.ToVector2(), TitleBox.Location.ToVector2() + new Vector2(PlayArea.Right - TitleBox.Left, 0), TtlBlkColour);
            vxGraphics.LineBatch.DrawLine(TitleBox.Location.ToVector2(), TitleBox.Location.ToVector2() + new Vector2(0, PlayArea.Bottom - TitleBox.Top), TtlBlkColour);
            vxGraphics.LineBatch.DrawLine(RevBox.Location.ToVector2(), RevBox.Location.ToVector2() + new Vector2(0, RevBox.Height), TtlBlkColour);
            vxGraphics.LineBatch.DrawLine(LvlNumberBox.Location.ToVector2(), LvlNumberBox.Location.ToVector2() + new Vector2(PlayArea.Right - LvlNumberBox.Left, 0), TtlBlkColour);
            vxGraphics.LineBatch.DrawLine(LvlSizeBox.Location.ToVector2(), LvlSizeBox.Location.ToVector2() + new Vector2(0, LvlSizeBox.Height), TtlBlkColour);
        }

        /// <summary>
        /// Draws the background of the border.
        /// </summary>
        /// <param name="texture">The texture drawn over each border rectangle</param>
        /// <param name="colorToDraw">The final color that the texture will be applied to the border</param>
        private void DrawBorderBackground(Texture2D texture, Color colorToDraw)
        {
            //Top Rectangle
            vxGraphics.SpriteBatch.Draw(texture, new Vector2(TopRec.X, TopRec.Y),
                TopRec, colorToDraw, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            //Left Rectangle
            vxGraphics.SpriteBatch.Draw(texture, new Vector2(LeftRec.X, LeftRec.Y),
                LeftRec, colorToDraw, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            //Right Rectangle
            vxGraphics.SpriteBatch.Draw(texture, new Vector2(RightRec.X, RightRec.Y),
                RightRec, colorToDraw, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            //Bottom Rectangle
            vxGraphics.SpriteBatch.Draw(texture, new Vector2(BottomRec.X, BottomRec.Y),
                BottomRec, colorToDraw, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Outlines PlayArea one pixel thick. The right and bottom lines are placed at Right and
        /// Bottom, which is one pixel outside the area.
        /// </summary>
        private void DrawBorder()
        {
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, new Rectangle(PlayArea.X, PlayArea.Y, PlayArea.Width, 1),
                Color.White);
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, new Rectangle(PlayArea.X, PlayArea.Y, 1, PlayArea.Height),
                Color.White);
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, new Rectangle(PlayArea.Right, PlayArea.Y, 1, PlayArea.Height),
                Color.White);
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, new Rectangle(PlayArea.X, PlayArea.Bottom, PlayArea.Width, 1),
                Color.White);
        }
    }
}
