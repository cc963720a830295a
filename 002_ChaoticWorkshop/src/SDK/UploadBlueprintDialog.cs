/*
 * Shows a publish-or-update form for a level before upload. LoadContent fills a bordered panel
 * with the level's title, revision, preview image, file name, description and author, plus a
 * change-log text box, and shows a link button only once the level has a workshop ID. Pressing OK
 * writes the revision and change log into the level and pushes an UploadWorkerDialog scene that
 * receives the same level object.
 */
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.UI.Dialogs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Community.Dialogs;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK
{
    public class UploadBlueprintDialog : LevelEditorBaseDialog
    {
        /// <summary>
        /// Level being published; the dialog reads its metadata and writes ChangeLogText, and
        /// possibly PreviewImage, back into it.
        /// </summary>
        ChaoticBaseLevelScene Level;

        public UploadBlueprintDialog(ChaoticBaseLevelScene Level) : base("Upload Blueprint", vxEnumButtonTypes.OKCancel)
        {
            this.Level = Level;
        }

        Rectangle MainBounds;

        vxTextbox ChangeLog;

        public override void LoadContent()
        {
            base.LoadContent();

            // A WorkshopID of 0 means the level has no workshop item yet, so OK publishes a new
            // one instead of updating.
            if (Level.WorkshopID == 0)
            {
                OKButton.Text = "Publish";
            }
            else
            {
                OKButton.Text = "Update";
            }

            Vector2 paddingHalf = ArtProvider.Padding;

            // Cursor starts two paddings below the GUI area's top.
            runningHeight = (int)(ArtProvider.GUIBounds.Y + ArtProvider.Padding.Y * 2);

            //Description
            string Description = "Publish your Blueprint creation online to Steam Workshop!";
            AddWhiteLabel("Description", Description,
                new Vector2(ArtProvider.GUIBounds.X + ArtProvider.Padding.X, runningHeight),
                (int)(ArtProvider.GUIBounds.Width - paddingHalf.X * 2), true, null, false);

            /* MAIN SECTION */

            int info_height = (int)(vxInternalAssets.Fonts.ViewerFont.LineSpacing * 2
                + vxGUITheme.Fonts.FontSmall.LineSpacing);
            MainBounds = new Rectangle(
                ArtProvider.GUIBounds.X, runningHeight,
                ArtProvider.GUIBounds.Width,
                (int)(ArtProvider.GUIBounds.Height / 2 + ArtProvider.Padding.Y * 2 + info_height));


            // Panel runs from the current cursor down to two paddings above the OK button; with
            // Bottom 700, a 40-high button, padding 10 and cursor at 150, height is
            // 700-40-20-150=490.
            int height = ArtProvider.GUIBounds.Bottom - OKButton.Bounds.Height - (int)(ArtProvider.Padding.Y * 2) - runningHeight;

            MainBounds = new Rectangle(ArtProvider.GUIBounds.X, runningHeight, ArtProvider.GUIBounds.Width, height);

            //Add the below image
            vxImage MainIamge = new vxImage(Engine, ChaoticUI.Textures.CrumpledPaper, MainBounds.GetBorder(2));
            MainIamge.Theme.Background = new vxColourTheme(ChaoticUI.Colors.BlueprintBlue);
            InternalGUIManager.Add(MainIamge);


            /* MAIN CONTENT * */

            //Info

            //Title
            AddWhiteLabel("Title", Level.Title,
                new Vector2(MainBounds.Left, MainBounds.Top),
            MainBounds.Width, false, vxGUITheme.Fonts.Font);

            // Revision sits 100 px in from the panel's right edge, beside the title.
            AddWhiteLabel("Rev", Level.SandBoxFile.Revision, new Vector2(MainBounds.Right - 100, MainBounds.Top), MainBounds.Width, true, null, true);

            Vector2 dividerLine = new Vector2(MainBounds.Right - 100, MainBounds.Y);
            Lines.Add(dividerLine);
            // The end point's y equals runningHeight, making a short vertical rule that separates
            // the revision from the title.
            Lines.Add(dividerLine + new Vector2(0, runningHeight - MainBounds.Y));

            // Second rule splits the panel into the image column and the details column, from the
            // cursor down to the panel bottom.
            dividerLine = new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight);
            Lines.Add(dividerLine);
            Lines.Add(dividerLine + new Vector2(0, MainBounds.Bottom - dividerLine.Y));



            AddWhiteLabel("Image", "", new Vector2(MainBounds.Left, runningHeight), MainBounds.Width, false, vxGUITheme.Fonts.Font);

            //Image
            if (Level.PreviewImage == null)
            {
                // Falls back to the level's start image; the assignment is stored on the level
                // itself, so later users of Level see it too.
                Level.PreviewImage = Level.LevelStartImage;
            }

            // Image fills the left half less one padding and half the GUI height less two
            // paddings, placed one label height below the cursor.
            vxImage ImageControl = new vxImage(Engine, Level.PreviewImage, new Vector2(MainBounds.X + (ArtProvider.Padding.X / 2), runningHeight + vxInternalAssets.Fonts.ViewerFont.LineSpacing * 1.2f * vxLayout.Scale.Y), (int)(MainBounds.Width / 2 - ArtProvider.Padding.X / 1), (int)(ArtProvider.GUIBounds.Height / 2 - ArtProvider.Padding.Y * 2));
            ImageControl.DoBorder = true;
            InternalGUIManager.Add(ImageControl);

            int halfWidth = ArtProvider.GUIBounds.Width / 2;



            AddWhiteLabel("File", Level.FileName + ".sbx",
               new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight), halfWidth, true, vxGUITheme.Fonts.FontSmall);

            AddWhiteLabel("Description", Level.Description, new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight), halfWidth);
            AddWhiteLabel("Author", vxPlayerProfileManager.DefaultProfile.DisplayName, new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight), halfWidth);

            AddWhiteLabel("Change Log", "", new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight), halfWidth, false);
            // Indented two paddings into the right column; its width leaves four paddings out of
            // the half width.
            ChangeLog = new vxTextbox(Engine, "", new Vector2(MainBounds.X + MainBounds.Width / 2 + ArtProvider.Padding.X * 2, runningHeight + vxInternalAssets.Fonts.ViewerFont.LineSpacing * vxLayout.Scale.Y * 2), "Title", "Description");
            ChangeLog.Width = (int)(halfWidth - ArtProvider.Padding.X * 4);

            InternalGUIManager.Add(ChangeLog);



            vxButtonControl buttonMyProfile = new vxButtonControl(Engine, "View in Workshop", new Vector2(MainBounds.Center.X, MainBounds.Bottom));
            buttonMyProfile.Position = new Vector2(MainBounds.Right - buttonMyProfile.Width, buttonMyProfile.Position.Y - buttonMyProfile.Height * vxLayout.Scale.Y);
            buttonMyProfile.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            buttonMyProfile.ArtProvider.Padding = new Vector2(10, 15) * vxLayout.Scale;
            
            

            // Only levels already published get the link; the handler below is attached either
            // way, but the button is never added otherwise.
            if (Level.WorkshopID != 0)
            {
                InternalGUIManager.Add(buttonMyProfile);
            }

            buttonMyProfile.Clicked += (e, h) =>
            {
                // Reads WorkshopID when clicked and appends it to the item page address.
                vxPlayerProfileManager.DefaultProfile.OpenURL("https://steamcommunity.com/workshop/filedetails/?id=" + Level.WorkshopID.ToString());
            };




        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            // Prefixes the revision, e.g. revision 3 and text Fixed gears give "Revision: 3", a
            // newline, then "Fixed gears"; this must happen before the worker is created because
            // it receives the same Level.
            Level.ChangeLogText = "Revision: " + Level.SandBoxFile.Revision + "\n" + ChangeLog.Text;
            vxSceneManager.AddScene(new UploadWorkerDialog(Level));
            base.OnOKButtonClicked(sender, e);
        }





    }
}
