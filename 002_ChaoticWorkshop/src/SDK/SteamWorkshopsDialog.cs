/*
 * Builds a two-column workshop hub dialog. LoadContent lays out a bordered blueprint-styled panel
 * with a logo and description, then a left column for searching community items and a right column
 * with the user's profile and mod-upload entry points. Layout flows top-down through the shared
 * runningHeight cursor, and divider segments are queued as point pairs in Lines. Buttons either
 * open web pages through the default profile or push new scenes: a search busy screen built from
 * the chosen criteria, or the mod file dialog. Draw renders the base dialog first, then outlines
 * MainBounds and the queued lines on top.
 */
using ChaoticWorkshop.SDK.UI.Dialogs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Community;
using VerticesEngine.Community.Dialogs;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK
{
    public class SteamWorkshopsDialog : LevelEditorBaseDialog
    {
        /// <summary>
        /// Pixel-space orthographic matrix built in LoadContent; Draw needs it so LineBatch
        /// coordinates match GUI coordinates with y growing downward.
        /// </summary>
        Matrix Projection;
        /// <summary>
        /// Content area below the dialog's top padding and above the Back button; used for placing
        /// controls and outlined in Draw.
        /// </summary>
        Rectangle MainBounds;

        Texture2D SteamWorkshopLogo;

        public SteamWorkshopsDialog() : base("Steam Workshop", vxEnumButtonTypes.OK) { }

        /// <summary>
        /// Line spacing of the viewer font, used as an indentation and vertical-offset unit for
        /// labels and the avatar.
        /// </summary>
        int TitleFontHeight => vxInternalAssets.Fonts.ViewerFont.LineSpacing;

        public override void LoadContent()
        {
            base.LoadContent();

            Vector2 ButtonPadding = new Vector2(35, 25);

            Vector2 padding = ArtProvider.Padding;

            // Top is 0 and bottom is Viewport.Height, so y grows downward as in screen pixels; a
            // 1280x720 viewport maps (0,0) to the top-left corner.
            Projection = Matrix.CreateOrthographicOffCenter(0, Viewport.Width, Viewport.Height, 0, 0, 1);


            SteamWorkshopLogo = vxIO.LoadImage("Textures/steam_workshop");

            OKButton.Text = "Back";

            // Starts the layout cursor one padding below the top of the GUI area.
            runningHeight = (int)(ArtProvider.GUIBounds.Y + padding.Y);

            // Height leaves room for the OK button plus two paddings: a 600-high GUI area with a
            // 40-high button and padding 10 gives 540.
            MainBounds = new Rectangle(
                ArtProvider.GUIBounds.X,
                (int)(ArtProvider.GUIBounds.Y + padding.Y),
                ArtProvider.GUIBounds.Width,
                ArtProvider.GUIBounds.Height - OKButton.Bounds.Height - (int)ArtProvider.Padding.Y * 2);


            int halfWidth = ArtProvider.GUIBounds.Width / 2;

            //Add the below image
            vxImage MainIamge = new vxImage(Engine, ChaoticWorkshop.SDK.UI.ChaoticUI.Textures.CrumpledPaper, MainBounds.GetBorder(2));
            MainIamge.Theme.Background = new vxColourTheme(ChaoticWorkshop.SDK.UI.ChaoticUI.Colors.BlueprintBlue);
            InternalGUIManager.Add(MainIamge);

            //Add logo
            int logo_width = (MainBounds.Width / 2);
            // Keeps the texture's aspect ratio at half the panel width; multiplying before
            // dividing avoids integer truncation, e.g. an 800-wide panel and a 512x256 texture
            // give 400x200.
            int logo_height = logo_width * SteamWorkshopLogo.Height / SteamWorkshopLogo.Width;
            Rectangle logoTextureBounds = new Rectangle(MainBounds.X, MainBounds.Y, logo_width, logo_height);
            var ImageControlLogo = new vxImage(Engine, SteamWorkshopLogo, logoTextureBounds);
            ImageControlLogo.IsShadowVisible = true;
            InternalGUIManager.Add(ImageControlLogo);

            InternalGUIManager.Add(ImageControlLogo);

            // Moves the cursor below the logo so the description, divider and search column start
            // there.
            runningHeight = logoTextureBounds.Bottom;

            //Description
            Vector2 DescriptionPos = new Vector2(MainBounds.X, logoTextureBounds.Bottom);
            string Description = "Subscribe to and Play community made Blueprints or " +
                "Upload and Challenege others with your own contraptions, all directly in game!";
            AddWhiteLabel("Description", Description, DescriptionPos, (int)(MainBounds.Width - padding.X * 2), true, null, true);

            //Divider
            Vector2 dividerLine = new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight);
            // Lines holds segments as consecutive point pairs, so points must be added two at a
            // time for Draw to pair them correctly.
            Lines.Add(dividerLine);
            // The end point's y works out to MainBounds.Bottom, giving a vertical divider from the
            // logo's bottom edge to the panel bottom.
            Lines.Add(dividerLine + new Vector2(0, MainBounds.Bottom - dividerLine.Y));

            //Profile
            AddWhiteLabel("User", vxPlayerProfileManager.DefaultProfile.DisplayName, new Vector2(dividerLine.X + 128, MainBounds.Y), MainBounds.Width, false, vxGUITheme.Fonts.Font, false);

            // Avatar sits two title line heights right of the divider and one and a half below the
            // panel top, as a layout-scaled 64 square.
            vxImage profileImage = new vxImage(Engine, vxPlayerProfileManager.DefaultProfile.Avatar, new Vector2(dividerLine.X + TitleFontHeight * 2, MainBounds.Y + TitleFontHeight * 1.5f), vxLayout.GetScaledSize(64), vxLayout.GetScaledSize(64));
            profileImage.DoBorder = true;
            InternalGUIManager.Add(profileImage);
            //Add label now
            AddWhiteLabel("Profile Picture", "", new Vector2(dividerLine.X, MainBounds.Y), MainBounds.Width, false, null, false);

            vxButtonControl buttonMyProfile = new vxButtonControl(Engine, "View Workshop", new Vector2(MainBounds.Center.X, MainBounds.Bottom));
            // Centres the button in the right half: divider x plus a quarter of the GUI width
            // minus half the button width; with an 800-wide area at x 0 and a 160-wide button, x
            // is 400+200-80=520.
            buttonMyProfile.Position = new Vector2(dividerLine.X + halfWidth / 2 - buttonMyProfile.Width / 2, MainBounds.Y + Font.LineSpacing * vxLayout.Scale.Y * 3);

            // Shrinks the button to three quarters of its height before layout scaling.
            buttonMyProfile.Height = vxLayout.GetScaledHeight(buttonMyProfile.Height * 0.75f);

            buttonMyProfile.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            buttonMyProfile.ArtProvider.Padding = vxLayout.GetScaledSize(35, 45);
            InternalGUIManager.Add(buttonMyProfile);

            buttonMyProfile.Clicked += (e, h) =>
            {
                vxPlayerProfileManager.DefaultProfile.OpenURL("https://steamcommunity.com/app/STEAM_APP_ID/workshop/");
            };

            /* SEARCH WORKSHOP */

            int left = MainBounds.X;

            AddWhiteLabel("Search", "Search and Download Community Made Blueprints & Mods", new Vector2(left, runningHeight), MainBounds.Width / 2);

            vxTextbox searchTextBox = new vxTextbox(Engine, "", new Vector2(left + MainBounds.Width / 4, runningHeight), "Title", "Description");
            InternalGUIManager.Add(searchTextBox);
            searchTextBox.Height = vxLayout.GetScaledHeight(Font.LineSpacing * 3 / 2);

            // Caption for the text box, indented by one title line height from the column's left
            // edge.
            GetLabel("Search:", new Vector2(left + TitleFontHeight, runningHeight), 1000, true);


            vxComboBox searchDropDown = new vxComboBox(Engine, "Published", new Vector2(left + MainBounds.Width / 4, runningHeight));
            searchDropDown.Height = vxLayout.GetScaledHeight(Font.LineSpacing);
            searchDropDown.Width = searchTextBox.Width;

            searchDropDown.SelectionChanged += (e, h) =>
            {
                // Free-text search only applies to the first criteria entry; choosing any other
                // disables the text box.
                searchTextBox.IsEnabled = searchDropDown.SelectedIndex == 0;
            };

            // Items follow the enum's declared order because the search handler casts
            // SelectedIndex straight back to vxWorkshopItemSearchCriteria, which relies on the
            // index matching each value.
            foreach (object newThing in System.Enum.GetValues(typeof(vxWorkshopItemSearchCriteria)))
            {
                searchDropDown.AddItem(newThing.ToString());
            }

            InternalGUIManager.Add(searchDropDown);

            GetLabel("Criteria: ", new Vector2(left + TitleFontHeight, runningHeight), 1000, true);

            // Default text is Blueprints, matching index 0 of WorkshopItemType.
            vxComboBox searchTypeDropDown = new vxComboBox(Engine, WorkshopItemType.Blueprints.ToString(), new Vector2(left + MainBounds.Width / 4, runningHeight));
            searchTypeDropDown.Height = vxLayout.GetScaledHeight(Font.LineSpacing);
            searchTypeDropDown.Width = searchTextBox.Width;

            foreach (object newThing in System.Enum.GetValues(typeof(WorkshopItemType)))
                searchTypeDropDown.AddItem(newThing.ToString());

            InternalGUIManager.Add(searchTypeDropDown);

            GetLabel("Type: ", new Vector2(left + TitleFontHeight, runningHeight), 1000, true);

            vxButtonControl buttonSearch = new vxButtonControl(Engine, "Search", new Vector2(MainBounds.Center.X, MainBounds.Bottom));
            buttonSearch.Height = vxLayout.GetScaledHeight(buttonSearch.Height);
            buttonSearch.Position = new Vector2(MainBounds.Width / 2 - buttonSearch.Width, searchTypeDropDown.Bounds.Bottom + padding.Y * 2);
            buttonSearch.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            buttonSearch.ArtProvider.Padding = vxLayout.GetScaledSize(ButtonPadding);

            InternalGUIManager.Add(buttonSearch);
            buttonSearch.Clicked += (e, h) =>
            {
                // Criteria are read from the live controls at click time; type index 0
                // (Blueprints) passes an empty first tag array and {"Mod"} as the second, while
                // index 1 (Mods) swaps them.
                vxSceneManager.AddScene(new vxWorkshopSearchBusyScreen(
                new vxWorkshopSearchCriteria(
                    searchTextBox.Text,
                    (vxWorkshopItemSearchCriteria)searchDropDown.SelectedIndex,
                    searchTypeDropDown.SelectedIndex == 0 ? new string[0] { } : new string[1] { "Mod" },
                    searchTypeDropDown.SelectedIndex == 0 ? new string[1] { "Mod" } : new string[0] { }
                )));
            };


            //Mods
            var halfPos = dividerLine;

            AddWhiteLabel("", "", halfPos, MainBounds.Width / 2, false);
            // Heading is offset 5 px right and down from the divider top so it clears the line.
            TitleLabel("Upload Mod", halfPos + Vector2.One * 5);


            // Reuses left as the right column's x origin.
            left = (int)halfPos.X;

            AddWhiteLabel("Upload!", "Upload your own mods to Steam Workshop through here!", new Vector2(left, halfPos.Y + Font.LineSpacing * 1.5f), MainBounds.Width / 2, false);

            vxButtonControl buttonDevKit = new vxButtonControl(Engine, "Get the Mod SDK!", new Vector2(MainBounds.Center.X, runningHeight));
            // Only x is recentred in the right half; y stays at the runningHeight passed to the
            // constructor.
            buttonDevKit.Position = new Vector2(halfPos.X + halfWidth / 2 - buttonDevKit.Width / 2, buttonDevKit.Position.Y);
            buttonDevKit.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            buttonDevKit.ArtProvider.Padding = vxLayout.GetScaledSize(ButtonPadding);
            InternalGUIManager.Add(buttonDevKit);

            buttonDevKit.Clicked += (e, h) =>
            {
                vxPlayerProfileManager.DefaultProfile.OpenURL("https://modkit.example/chaoticworkshop-modkit");
            };

            vxButtonControl buttonUpdoad = new vxButtonControl(Engine, "Upload Mods!", new Vector2(MainBounds.Center.X, runningHeight));
            // Stacked directly under the SDK button, with the same centring in the right half.
            buttonUpdoad.Position = new Vector2(halfPos.X + halfWidth / 2 - buttonUpdoad.Width / 2, buttonDevKit.Bounds.Bottom);
            buttonUpdoad.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            buttonUpdoad.ArtProvider.Padding = vxLayout.GetScaledSize(ButtonPadding);
            InternalGUIManager.Add(buttonUpdoad);

            buttonUpdoad.Clicked += (e, h) =>
            {
                vxSceneManager.AddScene(new ModDevFileDialog());
            };

        }

        /// <summary>
        /// Adds a white heading with a half-transparent black shadow at 75% of the default shadow
        /// offset, scaled by the average layout scale and drawn in the theme's main font.
        /// </summary>
        void TitleLabel(string text, Vector2 pos)
        {
            vxLabel label = new vxLabel(Engine, text, pos);
            label.Theme.Text = new vxColourTheme(Microsoft.Xna.Framework.Color.White);
            label.IsShadowVisible = true;
            label.ShadowColour = Microsoft.Xna.Framework.Color.Black * 0.5f;
            label.ShadowOffset *= 0.75f;
            label.Scale = vxLayout.ScaleAvg;
            label.Font = vxGUITheme.Fonts.Font;
            InternalGUIManager.Add(label);
        }

        /// <summary>
        /// Draws the base dialog first so the panel border and dividers land on top of its
        /// controls.
        /// </summary>
        public override void Draw()
        {
            base.Draw();

            // Begin and End must bracket every line draw; Projection maps the GUI pixel positions
            // onto the screen.
            vxGraphics.LineBatch.Begin(Projection, Matrix.Identity);

            vxGraphics.LineBatch.DrawRectangle(MainBounds, Microsoft.Xna.Framework.Color.White);

            // Steps by two, drawing a segment from each point to the next, so Lines must hold an
            // even count or Lines[i + 1] falls out of range.
            for (int i = 0; i < Lines.Count; i += 2)
            {
                vxGraphics.LineBatch.DrawLine(Lines[i], Lines[i + 1], Microsoft.Xna.Framework.Color.White);
            }

            vxGraphics.LineBatch.End();
        }

        /// <summary>
        /// Order matters: the search handler treats index 0 as Blueprints and any other index as
        /// Mods.
        /// </summary>
        enum WorkshopItemType : int
        {
            Blueprints,
            Mods
        }

    }
}
