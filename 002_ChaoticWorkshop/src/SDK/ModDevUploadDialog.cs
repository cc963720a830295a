/*
 * Builds the dialog where a mod's details are reviewed before publishing or updating it on the
 * Steam Workshop. LoadContent lays everything out top-down with a running vertical cursor: a
 * heading, then a blueprint-style panel. The panel holds the title row, the preview image on the
 * left, and description, author and a change-log textbox on the right. AddWhiteLabel and GetLabel
 * place the labels and advance the cursor, while Lines collects separator segments that Draw
 * renders over the GUI. Pressing OK hands the mod folder path and the typed change log to
 * ModDevUploadWorkerDialog, which does the actual upload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK
{
    class ModDevUploadDialog : vxDialogBase
    {
        VerticesEngine.Plugins.vxModConfig config;

        /// <summary>
        /// Vertical cursor in screen pixels; GetLabel advances it, and callers read it to position
        /// the next row, so rows stack in call order.
        /// </summary>
        int runningLabelPosition;
        /// <summary>
        /// Panel area below the heading; AddWhiteLabel uses its right edge, so it must be set
        /// before any AddWhiteLabel call.
        /// </summary>
        Rectangle MainBounds;
        vxTextbox ChangeLog;

        /// <summary>
        /// Stored as start/end pairs, with Draw reading entries i and i+1; every addition must add
        /// two points to keep the count even.
        /// </summary>
        List<Vector2> Lines = new List<Vector2>();

        public ModDevUploadDialog(VerticesEngine.Plugins.vxModConfig config)
            : base("Upload Mod", vxEnumButtonTypes.OK)
        {
            this.config = config;
        }

        /// <summary>
        /// Adds a horizontal separator from pos to the panel's right edge, then a dimmer name label
        /// indented by half a row and the value label below it. The value label's offset is new
        /// Vector2(height), which moves it by height on both axes. With incHeight the cursor
        /// advances by both labels' heights.
        /// </summary>
        public vxLabel AddWhiteLabel(string name, string text, Vector2 pos, int maxWidth, bool incHeight = true, SpriteFont font = null)
        {
            Lines.Add(pos);
            Lines.Add(pos + new Vector2(MainBounds.Right - pos.X, 0));

            var font2 = vxInternalAssets.Fonts.ViewerFont;
            // Row unit is 1.5 viewer-font lines scaled to the screen, e.g. LineSpacing 20 at scale
            // 1 gives 30 px.
            int height = (int)(font2.LineSpacing * 1.5f * vxLayout.Scale.Y);
            var lbl1 = GetLabel(name + ": ", pos + new Vector2(height / 2, 0), 100, Color.White * 0.85f, incHeight,font2);
            lbl1.IsShadowVisible = false;
            return GetLabel(text, pos + new Vector2(height), maxWidth - height, Color.White, incHeight, font);
        }
        public vxLabel GetLabel(string text, Vector2 pos, int maxWidth, bool incHeight = true, SpriteFont font = null)
        {
            return GetLabel(text, pos, maxWidth, Color.White, incHeight, font);
        }
        /// <summary>
        /// Every label is registered with the dialog's GUI manager, so it is drawn and updated with
        /// the dialog without being stored here.
        /// </summary>
        public vxLabel GetLabel(string text, Vector2 pos, int maxWidth, Color color, bool incHeight = true, SpriteFont font = null)
        {
            var lbl = new vxLabel(Engine, text, pos);
            lbl.Theme.Text = new vxColourTheme(color);
            lbl.IsShadowVisible = true;
            lbl.ShadowColour = Color.Black * 0.5f;
            lbl.ShadowOffset *= 0.75f;
            lbl.Scale = vxLayout.ScaleAvg;
            if (font == null)
                font = vxGUITheme.Fonts.FontSmall;
            lbl.Font = font;
            // The label is drawn with Scale applied, so the pixel width is divided by Scale.X to
            // keep the wrapped text within maxWidth on screen.
            lbl.MaxWidth = (int)(maxWidth / vxLayout.Scale.X);

            InternalGUIManager.Add(lbl);

            if (incHeight)
            {
                runningLabelPosition += (int)(lbl.Height * vxLayout.Scale.Y);
            }
            return lbl;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            // An ID of 0 means the mod has no Workshop item yet; any other value is the existing
            // item to update.
            if (config.ID == 0)
                OKButton.Text = "Publish";
            else
            {
                OKButton.Text = "Update";
            }

            // The cursor starts two paddings below the top of the dialog's GUI area.
            runningLabelPosition = (int)(ArtProvider.GUIBounds.Y + ArtProvider.Padding.Y * 2);

            #region mainlabel

            string Description = "Publish your Blueprint creation online to Steam Workshop!";
            var descriptionLabel = GetLabel(Description,
                new Vector2(ArtProvider.GUIBounds.X + ArtProvider.Padding.X, runningLabelPosition),
                (int)(ArtProvider.GUIBounds.Width - ArtProvider.Padding.X * 2),Color.Black);

            #endregion

            var btnsHeight = OKButton.Bounds.Height + (int)(ArtProvider.Padding.Y * 2);
            // The panel fills what remains above the button row, e.g. Bottom 600, button 40,
            // padding 10 → btnsHeight 60; cursor at 120 → height 420.
            var contentHeight = ArtProvider.GUIBounds.Bottom - btnsHeight - runningLabelPosition;

            MainBounds = new Rectangle(ArtProvider.GUIBounds.X,
                runningLabelPosition,
                ArtProvider.GUIBounds.Width,
                contentHeight);

            var imgcrumpledbg =
            new vxImage(Engine, ChaoticWorkshop.SDK.UI.ChaoticUI.Textures.CrumpledPaper, MainBounds.GetBorder(2));
            imgcrumpledbg.Theme.Background = new vxColourTheme(ChaoticWorkshop.SDK.UI.ChaoticUI.Colors.BlueprintBlue);
            InternalGUIManager.Add(imgcrumpledbg);


            AddWhiteLabel("Title", config.Name, new Vector2(MainBounds.Left, MainBounds.Top),
                MainBounds.Width, incHeight: true, font: vxGUITheme.Fonts.Font);
            // Short vertical divider 100 px in from the right, spanning only the title row, since
            // the cursor has just moved past the title.
            Vector2 lineStart = new Vector2(MainBounds.Right - 100, MainBounds.Y);
            Lines.Add(lineStart);
            Lines.Add(lineStart + new Vector2(0, runningLabelPosition - MainBounds.Y));

            // Centre divider from the current row to the panel bottom, splitting the image column
            // from the details column.
            Vector2 lineStart2 = new Vector2(MainBounds.X + MainBounds.Width / 2, runningLabelPosition);
            Lines.Add(lineStart2);
            Lines.Add(lineStart2 + new Vector2(0, MainBounds.Bottom - lineStart2.Y));

            #region left round

            // incHeight is false so the preview image starts on the same row as this heading.
            AddWhiteLabel("Image", "", new Vector2(MainBounds.Left, runningLabelPosition),
                MainBounds.Width, incHeight: false, font: vxGUITheme.Fonts.Font);

            Texture2D previewImg = ChaoticWorkshop.SDK.UI.ChaoticUI.Textures.CrumpledPaper;
            try
            {
                // If loading throws, the crumpled-paper texture is kept, so the dialog still opens
                // without a preview file.
                previewImg = vxIO.LoadImage(Path.Combine(config.Path, "preview.png"));
            }
            catch (Exception ex)
            {
                vxConsole.WriteException(this, ex);
                previewImg = ChaoticWorkshop.SDK.UI.ChaoticUI.Textures.CrumpledPaper;
            }

            float labelSpacing = vxInternalAssets.Fonts.ViewerFont.LineSpacing * 1.2f * vxLayout.Scale.Y;

            var pos = new Vector2(MainBounds.X + ArtProvider.Padding.X / 2, runningLabelPosition + labelSpacing);
            int height1 = (int)((MainBounds.Bottom - pos.Y) - labelSpacing);
            int width1 = (int)((MainBounds.Width / 2) - ArtProvider.Padding.X);

            // Fits the image to a 600:500 box: width 300 gives height 250. If only 200 px is free,
            // height becomes 200 and width 240, using integer maths.
            int Height = (int)((width1 * 500) / 600);
            if (Height > height1)
            {
                Height = height1;
                width1 = (int)((Height * 600) / 500);
            }

            var imgPreview = new vxImage(Engine, previewImg, pos, width1, Height);
            imgPreview.DoBorder = true;

            InternalGUIManager.Add(imgPreview);

            #endregion

            #region right round

            int otherWidth = MainBounds.Width / 2;

            // Each right-column label starts at the cursor left by the previous one, so
            // description, author and change log stack downward.
            AddWhiteLabel("Description", config.Description, new Vector2(MainBounds.X + MainBounds.Width / 2, runningLabelPosition),
                otherWidth);
            AddWhiteLabel("Author", vxPlayerProfileManager.DefaultProfile.DisplayName, new Vector2(MainBounds.X + MainBounds.Width / 2, runningLabelPosition),
                otherWidth);
            AddWhiteLabel("Change Log", "", new Vector2(MainBounds.X + MainBounds.Width / 2, runningLabelPosition),
                otherWidth, false);
            // The textbox sits two viewer-font lines below the change-log heading, because that
            // heading did not advance the cursor.
            ChangeLog = new vxTextbox(Engine, "",
                new Vector2(MainBounds.X + MainBounds.Width / 2 + ArtProvider.Padding.X / 2, runningLabelPosition + vxInternalAssets.Fonts.ViewerFont.LineSpacing * vxLayout.Scale.Y * 2),
                "Title", "Description");
            ChangeLog.Width = (int)(otherWidth - ArtProvider.Padding.X / 2);
            InternalGUIManager.Add(ChangeLog);
            #endregion

            #region WorkshopViewButton

            var workshopButton = new vxButtonControl(Engine, "View in Workshop", new Vector2(MainBounds.Center.X, MainBounds.Bottom));
            // The button is created at the panel's bottom centre to get its size, then moved flush
            // to the right edge and raised by its scaled height.
            workshopButton.Position = new Vector2(MainBounds.Right - workshopButton.Width, workshopButton.Position.Y - workshopButton.Height * vxLayout.Scale.Y);

            workshopButton.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            workshopButton.ArtProvider.Padding = new Vector2(10, 15) * vxLayout.Scale;

            // Only items that already exist on the Workshop get this button; the click handler is
            // attached either way.
            if(config.ID != 0)
                InternalGUIManager.Add(workshopButton);

            workshopButton.Clicked += (e, h) =>
            {
                vxPlayerProfileManager.DefaultProfile.OpenURL("https://steamcommunity.com/workshop/filedetails/?id=" + config.ID.ToString());
            };

            #endregion
        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            // The worker receives the mod folder path and reloads the config from it, so the typed
            // change log is the only state passed from this dialog.
            vxSceneManager.AddScene(new ModDevUploadWorkerDialog(config.Path, ChangeLog.Text));
            base.OnOKButtonClicked(sender, e);
        }

        public override void Draw()
        {
            base.Draw();
            // The projection maps viewport pixels with Y pointing down, so MainBounds and Lines
            // can be given directly in screen coordinates.
            vxGraphics.LineBatch.Begin(Matrix.CreateOrthographicOffCenter(0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height, 0, 0f, 1f), Matrix.Identity);
            vxGraphics.LineBatch.DrawRectangle(MainBounds, Color.White);
            for (int i = 0; i < Lines.Count; i += 2)
            {
                vxGraphics.LineBatch.DrawLine(Lines[i], Lines[i + 1], Color.White);
            }
            vxGraphics.LineBatch.End();
        }
    }
}
