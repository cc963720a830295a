/*
 * Builds the Mods screen once in LoadContent. It places a paper background, the Workshop logo and
 * a description, then a left column holding a search form with text, criteria and type pickers. A
 * right column holds the profile name and avatar, a Workshop link and the SDK and upload buttons.
 * Clicks either open web pages through the default profile or push new scenes such as the search
 * busy screen and the mod file dialog. Draw then outlines MainBounds and draws the column divider
 * from the point pairs stored in Lines.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI;
using VerticesEngine.UI.Events;
using System;
using VerticesEngine.Utilities;
using VerticesEngine.UI.Themes;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using VerticesEngine.Community;
using VerticesEngine.Community.Dialogs;
using ChaoticWorkshop.SDK.UI;

namespace ChaoticWorkshop.SDK
{
    public class ModsDialog : ChaoticWorkshop.SDK.UI.Dialogs.LevelEditorBaseDialog
    {
        /// <summary>
        /// An off-centre orthographic matrix with top at 0 and bottom at the viewport height, so
        /// LineBatch draws in screen pixels with y growing downward; it is built from the viewport
        /// size at load.
        /// </summary>
        private Matrix Projection;
        /// <summary>
        /// GUI area less the OK button row and twice the vertical padding; for example, a height of
        /// 600 with a 50 pixel button and 10 pixel padding gives 530.
        /// </summary>
        private Rectangle MainBounds;

        /// <summary>
        /// Declaration order matters: the search click treats SelectedIndex 0 as Blueprints and any
        /// other index as Mods.
        /// </summary>
        private enum WorkshopItemType {
            Blueprints, Mods
        }

        public ModsDialog() : base("Mods", vxEnumButtonTypes.None)
        {
        }

        /// <summary>
        /// Line spacing of the viewer font, used as the unit for the avatar offsets.
        /// </summary>
        private int TitleFontHeight => vxInternalAssets.Fonts.ViewerFont.LineSpacing;

        Texture2D SteamWorkshopLogo;
        public override void LoadContent()
        {
            base.LoadContent();

            Vector2 ArtPadding = ArtProvider.Padding;
            Vector2 buttonPadding = new Vector2(35, 25);
            Projection = Matrix.CreateOrthographicOffCenter(0, Viewport.Width, Viewport.Height, 0, 0, 1);

            SteamWorkshopLogo = vxIO.LoadImage("Textures/steam_workshop");

            OKButton.Text = "Back";

            // Start the running layout height one padding below the top of the GUI area.
            runningHeight = (int)(ArtProvider.GUIBounds.Y + ArtPadding.Y);
            MainBounds = new Rectangle(ArtProvider.GUIBounds.X,
                (int)(ArtProvider.GUIBounds.Y + ArtPadding.Y),
                ArtProvider.GUIBounds.Width,
                ArtProvider.GUIBounds.Height - OKButton.Bounds.Height - (int)ArtProvider.Padding.Y * 2);


            // Right column buttons are centred with x = rightTextPos.X + halfWidth / 2 - button
            // width / 2.
            int halfWidth = ArtProvider.GUIBounds.Width / 2;

            // Background
            vxImage sidebarBackground = new vxImage(Engine, ChaoticUI.Textures.CrumpledPaper, MainBounds.GetBorder(2));
            sidebarBackground.Theme.Background = new vxColourTheme(ChaoticUI.Colors.BlueprintBlue);
            InternalGUIManager.Add(sidebarBackground);

            // Logo
            int logoHeight = MainBounds.Width / 2;
            // logoHeight supplies the rectangle width and logoWidth its height, so the logo is
            // half of MainBounds wide and keeps the image's aspect; with width 800 and a 512 by
            // 256 image that is 400 by 200.
            int logoWidth = logoHeight * SteamWorkshopLogo.Height / SteamWorkshopLogo.Width;

            Rectangle logoBounds = new Rectangle(MainBounds.X, MainBounds.Y, logoHeight, logoWidth);
            var logo = new vxImage(Engine, SteamWorkshopLogo, logoBounds);
            logo.IsShadowVisible = true;
            InternalGUIManager.Add(logo);

            InternalGUIManager.Add(logo);

            // Everything laid out from runningHeight, including the top of the divider, starts
            // below the logo.
            runningHeight = logoBounds.Bottom;

            Vector2 textPos = new Vector2(MainBounds.X, logoBounds.Bottom);

            string subText = "Subscribe to and Play community made Blueprints " +
            "or Upload and Challenege others with your own contraptions, all directly in game!";
            AddWhiteLabel("Description", subText, textPos,
                (int)(MainBounds.Width - ArtPadding.X * 2), true, null, true);

            // The divider runs down the horizontal middle of MainBounds.
            Vector2 rightTextPos = new Vector2(MainBounds.X + MainBounds.Width / 2, runningHeight);
            // Lines holds segments as consecutive start and end points, so points must always be
            // added in pairs for Draw.
            Lines.Add(rightTextPos);
            // The end point's y works out to MainBounds.Bottom, so the divider reaches the bottom
            // edge.
            Lines.Add(rightTextPos + new Vector2(0, MainBounds.Bottom - rightTextPos.Y));

            AddWhiteLabel("User", vxPlayerProfileManager.DefaultProfile.DisplayName,
                new Vector2(rightTextPos.X + 128, MainBounds.Y), MainBounds.Width, false,
                vxGUITheme.Fonts.Font);

            // The avatar sits two line heights right of the divider and one and a half below the
            // top, at a scaled 64 by 64 size.
            vxImage profileImage = new vxImage(Engine, vxPlayerProfileManager.DefaultProfile.Avatar,
                new Vector2(rightTextPos.X + TitleFontHeight * 2, MainBounds.Y + TitleFontHeight * 1.5f), 
                vxLayout.GetScaledSize(64), vxLayout.GetScaledSize(64));
            profileImage.DoBorder = true;
            InternalGUIManager.Add(profileImage);

            AddWhiteLabel("Profile Picture", "", new Vector2(rightTextPos.X, MainBounds.Y), MainBounds.Width, false);

            vxButtonControl btnViewWorkshop = new vxButtonControl(Engine, "View Workshop",
                new Vector2(MainBounds.Center.X, MainBounds.Bottom));
            // Centred in the right column, three scaled font lines below the top of MainBounds.
            btnViewWorkshop.Position = new Vector2(rightTextPos.X + halfWidth / 2 - btnViewWorkshop.Width / 2,
                MainBounds.Y + 
                (Font.LineSpacing * vxLayout.Scale.Y) * 
                3);
            btnViewWorkshop.Height = vxLayout.GetScaledHeight(btnViewWorkshop.Height * 0.75f);
            // All four buttons use the same sprite sheet region for their art.
            btnViewWorkshop.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            btnViewWorkshop.ArtProvider.Padding = vxLayout.GetScaledSize(35, 45);
            InternalGUIManager.Add(btnViewWorkshop);

            btnViewWorkshop.Clicked += (e, h) =>
            {
                // Opens the game's Workshop page through the default profile.
                vxPlayerProfileManager.DefaultProfile.OpenURL("https://steamcommunity.com/app/895900/workshop/");
            };

            int labelPos = MainBounds.X;
            AddWhiteLabel("Search",
                "Search and Download Community Made Blueprints & Mods",
                new Vector2(labelPos, runningHeight),
                MainBounds.Width / 2, true, null, true);

            // Input controls start a quarter of MainBounds' width in, which leaves room for the
            // labels to their left.
            vxTextbox searchTextBox = new vxTextbox(Engine, "", new Vector2(labelPos + MainBounds.Width / 4, runningHeight), "Title", "Description");
            InternalGUIManager.Add(searchTextBox);
            searchTextBox.Height = vxLayout.GetScaledHeight(Font.LineSpacing * 3 / 2);

            GetLabel("Search:", new Vector2(labelPos + TitleFontHeight, runningHeight), 1000, true);

            vxComboBox searchDropDown = new vxComboBox(Engine, "Published",
                new Vector2(labelPos + MainBounds.Width / 4, runningHeight));
            searchDropDown.Height = vxLayout.GetScaledHeight(Font.LineSpacing);
            searchDropDown.Width = searchTextBox.Width;
            // Free text only applies to the first search criterion, so the box is disabled for
            // every other choice.
            searchDropDown.SelectionChanged += (e, h) =>
            {
                searchTextBox.IsEnabled = searchDropDown.SelectedIndex == 0;
            };
            // Items are added in enum declaration order, which lets the click handler cast
            // SelectedIndex straight back to vxWorkshopItemSearchCriteria.
            foreach (var value in Enum.GetValues(typeof(vxWorkshopItemSearchCriteria)))
            {
                searchDropDown.AddItem(value.ToString());
            }
            InternalGUIManager.Add(searchDropDown);

            GetLabel("Criteria: ", new Vector2(labelPos + TitleFontHeight, runningHeight), 1000, true);

            vxComboBox searchTypeDropDown = new vxComboBox(Engine, WorkshopItemType.Blueprints.ToString(),
            new Vector2(labelPos + MainBounds.Width / 4, runningHeight));
            searchTypeDropDown.Height = vxLayout.GetScaledHeight(Font.LineSpacing);
            searchTypeDropDown.Width = searchTextBox.Width;
            foreach (var value in Enum.GetValues(typeof(WorkshopItemType)))
            {
                searchTypeDropDown.AddItem(value.ToString());
            }
            InternalGUIManager.Add(searchTypeDropDown);
            GetLabel("Type: ", new Vector2(labelPos + TitleFontHeight, runningHeight), 1000, true);

            vxButtonControl btnSearch = new vxButtonControl(Engine, "Search", new Vector2(MainBounds.Center.X, MainBounds.Bottom));
            btnSearch.Height = vxLayout.GetScaledHeight(btnSearch.Height);

            // Places the right edge of the button at half of MainBounds' width, two paddings below
            // the type drop-down.
            btnSearch.Position = new Vector2(MainBounds.Width / 2 - (btnSearch.Width), searchTypeDropDown.Bounds.Bottom + ArtPadding.Y * 2);
            btnSearch.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            btnSearch.ArtProvider.Padding = vxLayout.GetScaledSize(buttonPadding);
            InternalGUIManager.Add(btnSearch);

            btnSearch.Clicked += (e, h) =>
            {
                // Blueprints (index 0) passes an empty first tag array and { "Mod" } as the
                // second; Mods swaps the two arrays.
                var criteria = new vxWorkshopSearchCriteria(
                    searchTextBox.Text,
                    (vxWorkshopItemSearchCriteria)searchDropDown.SelectedIndex,
                    (searchTypeDropDown.SelectedIndex == 0) ? new string[] { } : new string[] { "Mod" },
                    (searchTypeDropDown.SelectedIndex == 0) ? new string[] { "Mod" } : new string[] { });

                // The search runs in its own busy screen scene that receives the built criteria.
                vxSceneManager.AddScene(new vxWorkshopSearchBusyScreen(criteria));
            };

            int xPos2 = (int)rightTextPos.X;
            AddWhiteLabel("", "", new Vector2(rightTextPos.X, rightTextPos.Y), MainBounds.Width / 2, false, null, true);
            // Offset 5 pixels on each axis from the right column's top-left corner.
            TitleLabel("Upload Mod", new Vector2(rightTextPos.X, rightTextPos.Y) + Vector2.One * 5);

            AddWhiteLabel("Upload!", "Upload your own mods to Steam Workshop through here!",
                new Vector2(xPos2, rightTextPos.Y + Font.LineSpacing * 1.5f), MainBounds.Width / 2, false, null, true);

            vxButtonControl btnGetSDK = new vxButtonControl(Engine, "Get the Mod SDK!", new Vector2(MainBounds.Center.X, runningHeight));
            // Only x is recentred into the right column; y stays where the constructor put it, at
            // runningHeight.
            btnGetSDK.Position = new Vector2(rightTextPos.X + halfWidth / 2 - btnGetSDK.Width / 2, btnGetSDK.Position.Y);
            btnGetSDK.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            btnGetSDK.ArtProvider.Padding = vxLayout.GetScaledSize(buttonPadding);
            InternalGUIManager.Add(btnGetSDK);

            btnGetSDK.Clicked += (e, h) =>
            {
                vxPlayerProfileManager.DefaultProfile.OpenURL("https://modkit.example/chaoticworkshop-modkit");
            };

            vxButtonControl btnUploadMod = new vxButtonControl(Engine, "Upload Mods!", new Vector2(MainBounds.Center.X, runningHeight));
            // Stacked below the SDK button with a gap of twice the scaled vertical button padding.
            btnUploadMod.Position = new Vector2(rightTextPos.X + halfWidth / 2 - btnUploadMod.Width / 2, btnGetSDK.Bounds.Bottom + vxLayout.GetScaledHeight(buttonPadding.Y * 2));
            btnUploadMod.ArtProvider.SpriteSheetRegion = new Rectangle(24, 72, 216, 72);
            btnUploadMod.ArtProvider.Padding = vxLayout.GetScaledSize(buttonPadding);
            InternalGUIManager.Add(btnUploadMod);

            btnUploadMod.Clicked += (e, h) =>
            {
                // Uploading starts from a separate file dialog scene pushed over this one.
                vxSceneManager.AddScene(new ModDevFileDialog());
            };
        }

        /// <summary>
        /// Adds a white label with a half-opacity black shadow whose offset is reduced to three
        /// quarters, scaled by the average layout scale.
        /// </summary>
        private void TitleLabel(string text, Vector2 pos)
        {
            var label1 = new vxLabel(Engine, text, pos);
            label1.Theme.Text = new vxColourTheme(Color.White);
            label1.IsShadowVisible = true;
            label1.ShadowColour = Color.Black * 0.5f;
            label1.ShadowOffset *= 0.75f;
            label1.Scale = vxLayout.ScaleAvg;
            label1.Font = vxGUITheme.Fonts.Font;
            InternalGUIManager.Add(label1);
        }

        public override void Draw()
        {
            // The base draws first so the outline and divider appear on top of the controls.
            base.Draw();

            vxGraphics.LineBatch.Begin(Projection, Matrix.Identity);

            vxGraphics.LineBatch.DrawRectangle(MainBounds, Color.White);

            // Steps two points at a time; an odd count in Lines would make Lines[i + 1] go out of
            // range.
            for (int i = 0; i < Lines.Count; i += 2)
            {
                vxGraphics.LineBatch.DrawLine(Lines[i], Lines[i + 1], Color.White);
            }
            vxGraphics.LineBatch.End();
        }
    }
}
