/*
 * Lays out and draws the shared frame for the level editor dialogs. LoadContent sets mainBounds as
 * the panel between the top padding and the OK button. It also starts runningHeight, a vertical
 * cursor that the Add and Get helpers advance as they place controls, so subclasses must call
 * base.LoadContent before adding anything. Each helper registers its controls with
 * InternalGUIManager, and some also queue divider endpoints in Lines. Draw renders those dividers
 * as white lines along with the mainBounds outline.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
    public class LevelEditorBaseDialog : vxDialogBase
    {
        /// <summary>
        /// Caption font, and also the unit for the caption gap; it is only set in LoadContent, so
        /// the helpers need that call first.
        /// </summary>
        protected SpriteFont tinyFont;
        protected Color textColor;
        /// <summary>
        /// Layout cursor holding the y coordinate for the next control; helpers add the height of
        /// what they place when incHeight is true, and subclasses may set it directly to start
        /// another column.
        /// </summary>
        protected int runningHeight;
        protected Rectangle mainBounds { get; private set; }
        protected Vector2 Padding { get { return this.ArtProvider.Padding; } }

        /// <summary>
        /// Flat list of segment endpoints that Draw reads in pairs (entries 0 and 1 form one line,
        /// 2 and 3 the next), so points are always added two at a time.
        /// </summary>
        protected List<Vector2> Lines = new List<Vector2>();

        /// <summary>
        /// Casts the engine's current scene, so these dialogs only work while a
        /// ChaoticBaseLevelScene is active.
        /// </summary>
        protected ChaoticBaseLevelScene CurrentLevel { get { return (ChaoticBaseLevelScene)this.Engine.CurrentScene; } }
        protected ChaoticWorkshop.SDK.Serialization.LevelFileStructRev2 LevelFile { get { return CurrentLevel.SandBoxFile; } }

        public LevelEditorBaseDialog(string title, VerticesEngine.UI.vxEnumButtonTypes buttonTypes) : base(title, buttonTypes) { }

        public override void LoadContent()
        {
            base.LoadContent();

            tinyFont = vxInternalAssets.Fonts.ViewerFont;

            // Cursor starts two paddings below the GUI top. Example: GUIBounds.Y 100 and Padding.Y
            // 10 give 120; with Bottom 700 and an OK button 40 tall, mainHeight is 700 - 40 - 20 -
            // 120 = 520.
            this.runningHeight = (int)(this.ArtProvider.GUIBounds.Y + this.ArtProvider.Padding.Y * 2);
            int mainHeight = this.ArtProvider.GUIBounds.Bottom - OKButton.Bounds.Height - (int)(this.ArtProvider.Padding.Y * 2) - runningHeight;
            mainBounds = new Rectangle(this.ArtProvider.GUIBounds.X, runningHeight, this.ArtProvider.GUIBounds.Width, mainHeight);
        }

        public override void Draw()
        {
            base.Draw();
            // First camera's projection with an identity view, so Lines and mainBounds are drawn
            // in the same pixel coordinates used to place the controls.
            vxGraphics.LineBatch.Begin(CurrentLevel.Cameras[0].Projection, Matrix.Identity);
            {
                vxGraphics.LineBatch.DrawRectangle(mainBounds, Color.White);

                for (int i = 0; i < Lines.Count; i += 2)
                {
                    vxGraphics.LineBatch.DrawLine(Lines[i], Lines[i + 1], Color.White);
                }
            }
            vxGraphics.LineBatch.End();
        }

        /// <summary>
        /// Caption in tinyFont half a gap right of pos, value a full gap right and down. Example:
        /// LineSpacing 12 at scale 1 gives gap 24, so the caption is at pos + (12, 0) and the value
        /// at pos + (24, 24) with width maxWidth - 24. With incHeight true, both labels advance
        /// runningHeight.
        /// </summary>
        protected vxLabel AddWhiteLabel(string name, string text, Vector2 pos, int maxWidth, bool incHeight = true, SpriteFont font = null, bool addLine = true)
        {
            //Empty text is replaced by a space
            if (text == "")
                text = " ";

            if (addLine)
            {
                Lines.Add(pos);
                Lines.Add(pos + new Vector2(maxWidth, 0));
            }

            int gap = (int)(tinyFont.LineSpacing * 2 * vxLayout.Scale.Y);

            vxLabel lbl = GetLabel(name + ": ", pos + new Vector2(gap / 2, 0), 100, Color.White * 0.85f, incHeight, tinyFont);
            lbl.IsScaleFixed = true;
            lbl.IsShadowVisible = false;

            return GetLabel(text, pos + new Vector2(gap), maxWidth - gap, Color.White, incHeight, font);
        }

        /// <summary>
        /// The divider runs to the right edge of mainBounds whatever maxWidth is, and the textbox
        /// sits 15 pixels in and one gap below pos. With incHeight true, runningHeight grows by the
        /// caption height and then the textbox height.
        /// </summary>
        protected vxTextbox AddTextbox(string name, string text, Vector2 pos, int maxWidth, bool incHeight = true, SpriteFont font = null)
        {
            Lines.Add(pos);
            Lines.Add(pos + new Vector2(mainBounds.Right - pos.X, 0));

            int gap = (int)(tinyFont.LineSpacing * 2 * vxLayout.Scale.Y);

            vxLabel lbl = GetLabel(name + ": ", pos + new Vector2(gap / 2, 0), 100, Color.White * 0.85f, incHeight, tinyFont);
            lbl.IsShadowVisible = false;
            lbl.IsScaleFixed = true;

            vxTextbox txtbox = new vxTextbox(Engine, text, pos + new Vector2(15, gap), "Title", "Description");
            // Keeps the 15-pixel indent plus half the horizontal padding inside maxWidth; height
            // is one line of the dialog font.
            txtbox.Width = (int)(maxWidth - ArtProvider.Padding.X / 2 - 15);
            txtbox.Height = Font.LineSpacing;
            txtbox.IsBackgroundTransparent = true;
            InternalGUIManager.Add(txtbox);

            if (incHeight)
                runningHeight += txtbox.Height;

            return txtbox;
        }

        #region Protected Helper Methods
        protected vxLabel GetLabel(string text, Vector2 pos, int maxWidth, bool incHeight = true, SpriteFont font = null)
        {
            return GetLabel(text, pos, maxWidth, Color.White, incHeight, font);
        }

        /// <summary>
        /// All label helpers end here; a null font falls back to the theme's small font, and
        /// runningHeight grows by the label height only when incHeight is true.
        /// </summary>
        protected vxLabel GetLabel(string text, Vector2 pos, int maxWidth, Color color, bool incHeight = true, SpriteFont font = null)
        {
            vxLabel lbl = new vxLabel(Engine, text, pos);
            lbl.Theme.Text = new VerticesEngine.UI.Themes.vxColourTheme(color);
            lbl.IsShadowVisible = true;
            lbl.ShadowColour = Color.Black * 0.5f;
            lbl.ShadowOffset = lbl.ShadowOffset * 0.75f;
            lbl.Scale = vxLayout.ScaleAvg;
            lbl.Font = font == null ? vxGUITheme.Fonts.FontSmall : font;
            // Divided by the horizontal layout scale, so a 400 request at Scale.X 2 becomes 200.
            lbl.MaxWidth = (int)(maxWidth / vxLayout.Scale.X);

            InternalGUIManager.Add(lbl);
            if (incHeight)
                runningHeight += lbl.Height;

            return lbl;
        }

        public enum LineDir { Horizontal, Verticle }

        protected void AddLine(LineDir dir, int x, int y, int length)
        {
            AddLine(dir, new Point(x, y), length);
        }

        /// <summary>
        /// One-pixel GUI image instead of a Lines entry; dir decides whether length becomes the
        /// width or the height.
        /// </summary>
        protected void AddLine(LineDir dir, Point startPoint, int length)
        {
            if (dir == LineDir.Horizontal)
                InternalGUIManager.Add(new vxImage(Engine, vxInternalAssets.Textures.Blank, new Rectangle(startPoint.X, startPoint.Y, length, 1)));

            if (dir == LineDir.Verticle)
                InternalGUIManager.Add(new vxImage(Engine, vxInternalAssets.Textures.Blank, new Rectangle(startPoint.X, startPoint.Y, 1, length)));
        }

        /// <summary>
        /// Spinner offset by a scaled (96, 4) with tick as its step; runningHeight always grows by
        /// a scaled 64.
        /// </summary>
        protected vxSpinnerControl AddSpinnerControls(int amount, Vector2 position, int tick = 1, int gap = 72)
        {
            vxSpinnerControl chainSpinner = new vxSpinnerControl(Engine, amount, position + vxLayout.GetScaledSize(96, 4),
            vxLayout.GetScaledSize(48), vxLayout.GetScaledSize(gap), tick,
            vxGUITheme.SpriteSheetLoc.ArrowBtnBack, vxGUITheme.SpriteSheetLoc.ArrowBtnFwd);

            chainSpinner.ShadowOffset = new Vector2(3);
            chainSpinner.IsShadowVisible = true;
            InternalGUIManager.Add(chainSpinner);

            runningHeight += vxLayout.GetScaledSize(64);

            return chainSpinner;
        }

        /// <summary>
        /// Adds a bolt icon tinted by the score type, at a scaled 24 right; the spinner moves to a
        /// scaled 108 to clear it.
        /// </summary>
        protected vxSpinnerControl AddStarSpinnerControls(BoltScoreType type, int amount, Vector2 position, int tick = 1, int gap = 72)
        {
            Color col = ChaoticUI.Colors.GetBoltScoreColour(type);

            vxImage chainStar = new vxImage(Engine, ChaoticUI.UITextureLocs.Bolt, new Rectangle((position + vxLayout.GetScaledSize(24, 0)).ToPoint(),
                new Point(vxLayout.GetScaledSize(64), vxLayout.GetScaledSize(64)))) { IsShadowVisible = true };
            chainStar.Theme.Background = new vxColourTheme(col);
            InternalGUIManager.Add(chainStar);

            vxSpinnerControl chainSpinner = new vxSpinnerControl(Engine, amount, position + vxLayout.GetScaledSize(108, 4),
            vxLayout.GetScaledSize(48), vxLayout.GetScaledSize(gap), tick,
            vxGUITheme.SpriteSheetLoc.ArrowBtnBack, vxGUITheme.SpriteSheetLoc.ArrowBtnFwd);

            chainSpinner.ShadowOffset = new Vector2(3);
            chainSpinner.IsShadowVisible = true;
            InternalGUIManager.Add(chainSpinner);

            runningHeight += vxLayout.GetScaledHeight(64);

            return chainSpinner;
        }

        /// <summary>
        /// Fixed count instead of a spinner; the returned control is the "N Items Used Max" text,
        /// not the icon.
        /// </summary>
        protected vxLabel AddStarLabelControl(BoltScoreType type, int amount, Vector2 position)
        {
            Color col = ChaoticUI.Colors.GetBoltScoreColour(type);

            vxImage chainStar = new vxImage(Engine, ChaoticUI.UITextureLocs.Bolt, new Rectangle((position + new Vector2(5, 0)).ToPoint(),
                new Point(vxLayout.GetScaledSize(64), vxLayout.GetScaledSize(64)))) { IsShadowVisible = true };
            chainStar.Theme.Background = new vxColourTheme(col);
            InternalGUIManager.Add(chainStar);

            vxLabel chainSpinner = new vxLabel(Engine, amount.ToString() + " Items Used Max",
            position + vxLayout.GetScaledSize(new Vector2(96, 16)))
            {
                Font = vxGUITheme.Fonts.FontSmall,
                ShadowOffset = new Vector2(3),
                IsShadowVisible = true
            };
            InternalGUIManager.Add(chainSpinner);

            runningHeight += vxLayout.GetScaledHeight(64);

            return chainSpinner;
        }
        #endregion
    }
}
