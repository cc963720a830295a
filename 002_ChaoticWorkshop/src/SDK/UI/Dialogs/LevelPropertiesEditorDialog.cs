/*
 * Builds the level properties dialog from the base helpers and writes its values back to the
 * current level. LoadContent lays out two columns inside mainBounds. The left holds the title,
 * preview image and paper-size spinners; the right restarts runningHeight at the saved top of the
 * preview row and holds description, game mode, theme and the buttons that open further scenes.
 * Game mode is written to the level file as soon as its selection changes, while title,
 * description, size and theme are committed in OnOKButtonClicked, which then refreshes the level
 * UI.
 */
using Microsoft.Xna.Framework;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
    public class LevelPropertiesEditorDialog : LevelEditorBaseDialog
    {
        /// <summary>
        /// Controls kept as fields because OnOKButtonClicked reads them after layout; the game mode
        /// box stays local since its handler commits directly.
        /// </summary>
        private vxTextbox titleTxtbox;
        private vxTextbox descrpTxtbox;
        private vxSpinnerControl widthSpinner;
        private vxSpinnerControl heightSpinner;
        private vxComboBox themeDropDown;

        public LevelPropertiesEditorDialog() : base("Edit Level", VerticesEngine.UI.vxEnumButtonTypes.OK)
        {
        }

        public override void LoadContent()
        {
            // Must come first: it sets mainBounds, tinyFont and the starting runningHeight used by
            // every placement below.
            base.LoadContent();

            //Blueprint colour
            vxImage bp = new vxImage(Engine, ChaoticUI.Textures.CrumpledPaper, mainBounds.GetBorder(2));
            bp.Theme.Background = new VerticesEngine.UI.Themes.vxColourTheme(ChaoticUI.Colors.BlueprintBlue);
            InternalGUIManager.Add(bp);

            int hw = ArtProvider.GUIBounds.Width / 2;

            // Title and author share a row with incHeight false, so neither moves the cursor and
            // both sit at the same height in the left and right halves.
            titleTxtbox = AddTextbox("Title", CurrentLevel.Title, new Vector2(mainBounds.X, runningHeight), hw, false);

            AddWhiteLabel("Author", VerticesEngine.Profile.vxPlayerProfileManager.DefaultProfile.DisplayName,
                new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), hw, false);

            // Placed at the top of mainBounds, 100 pixels from its right edge, and the only label
            // in this row with incHeight true, so its two labels alone push runningHeight below
            // the header.
            AddWhiteLabel("Rev", CurrentLevel.SandBoxFile.Revision, new Vector2(mainBounds.Right - 100, mainBounds.Top), mainBounds.Width, true);


            //Preview Image
            int t = mainBounds.Right - 100;
            Vector2 l = new Vector2(t, mainBounds.Y);
            Lines.Add(l);
            // Vertical divider left of the revision field, from the top of mainBounds down to the
            // cursor.
            Lines.Add(l + new Vector2(0, runningHeight - mainBounds.Y));

            Vector2 ll = new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight);
            Lines.Add(ll);
            // Centre divider from the cursor to the bottom of mainBounds, splitting the two
            // columns.
            Lines.Add(ll + new Vector2(0, mainBounds.Bottom - ll.Y));

            // Saved so the right column can restart at this height once the left column is filled.
            int previewImageHeight = runningHeight;
            AddWhiteLabel("Image", "", new Vector2(mainBounds.Left, runningHeight), mainBounds.Width, false, VerticesEngine.UI.Themes.vxGUITheme.Fonts.Font, true);

            // Missing preview is replaced by the start image on the level itself, not just in this
            // view.
            if (CurrentLevel.PreviewImage == null)
                CurrentLevel.PreviewImage = CurrentLevel.LevelStartImage;

            // Starts one and a half tiny lines below the empty "Image" caption; half of mainBounds
            // wide and half the GUI area tall, each less padding.
            vxImage previewImage = new vxImage(Engine, CurrentLevel.PreviewImage,
                new Vector2(mainBounds.X + ArtProvider.Padding.X / 2, runningHeight + tinyFont.LineSpacing * 1.5f),
                (int)(mainBounds.Width / 2 - ArtProvider.Padding.X), (int)((ArtProvider.GUIBounds.Height / 2) - (ArtProvider.Padding.Y * 2)));
            previewImage.DoBorder = true;
            InternalGUIManager.Add(previewImage);

            // Cursor moves past the image plus half a line before the size controls.
            runningHeight = previewImage.Bounds.Bottom;
            runningHeight += tinyFont.LineSpacing / 2;

            //Level Size
            AddWhiteLabel("Level Size", "Set the puzzle level size here",
                new Vector2(mainBounds.Left, runningHeight), hw);

            // Both spinners start from the file's paper size and step by 50; their values reach
            // the file only on OK.
            widthSpinner = new vxSpinnerControl(Engine, LevelFile.PaperSize.X, new Vector2(mainBounds.Left + 50, runningHeight),
                VerticesEngine.UI.vxLayout.GetScaledSize(48), VerticesEngine.UI.vxLayout.GetScaledSize(100), 50,
                VerticesEngine.UI.Themes.vxGUITheme.SpriteSheetLoc.ArrowBtnBack, VerticesEngine.UI.Themes.vxGUITheme.SpriteSheetLoc.ArrowBtnFwd);

            InternalGUIManager.Add(widthSpinner);
            widthSpinner.ShadowOffset = new Vector2(3);
            widthSpinner.IsShadowVisible = true;

            heightSpinner = new vxSpinnerControl(Engine, LevelFile.PaperSize.Y, new Vector2(mainBounds.X + mainBounds.Width / 4, runningHeight),
                VerticesEngine.UI.vxLayout.GetScaledSize(48), VerticesEngine.UI.vxLayout.GetScaledSize(100), 50,
                VerticesEngine.UI.Themes.vxGUITheme.SpriteSheetLoc.ArrowBtnBack, VerticesEngine.UI.Themes.vxGUITheme.SpriteSheetLoc.ArrowBtnFwd);

            heightSpinner.ShadowOffset = new Vector2(3);
            heightSpinner.IsShadowVisible = true;
            InternalGUIManager.Add(heightSpinner);

            // Back to the top of the row for the right column.
            runningHeight = previewImageHeight;

            // incHeight true here, so the game mode caption lands below the description.
            descrpTxtbox = AddTextbox("Description", CurrentLevel.Description, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), hw);

            //Gamemode
            AddWhiteLabel("Game Mode", "Choose the game mode \nfor this level",
                new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), hw, false);

            runningHeight += VerticesEngine.UI.vxLayout.GetScaledHeight(tinyFont.LineSpacing * 2);

            vxComboBox gameModeTypeDropdown = new vxComboBox(Engine, CurrentLevel.SandBoxFile.GameMode, new Vector2(mainBounds.X + mainBounds.Width * 3 / 4 + 50, runningHeight));
            gameModeTypeDropdown.Height = VerticesEngine.UI.vxLayout.GetScaledHeight(Font.LineSpacing);

            // Items follow GameModes order, which lets the handler and the criteria button map
            // SelectedIndex straight back to a mode.
            foreach (var mode in ChaoticGameModeManager.GameModes)
                gameModeTypeDropdown.AddItem(mode.GetGameModeKey);

            gameModeTypeDropdown.SelectionChanged += (e, h) =>
            {
                // Committed immediately, not on OK.
                CurrentLevel.SandBoxFile.GameMode = ChaoticGameModeManager.GameModes[gameModeTypeDropdown.SelectedIndex].GetGameModeKey;
            };

            runningHeight = gameModeTypeDropdown.Bounds.Bottom + tinyFont.LineSpacing;
            InternalGUIManager.Add(gameModeTypeDropdown);

            //Theme
            AddWhiteLabel("Theme", "Choose the level\ntheme here",
                new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), hw, false);

            runningHeight += VerticesEngine.UI.vxLayout.GetScaledHeight((float)(tinyFont.LineSpacing * 2));

            themeDropDown = new vxComboBox(Engine, CurrentLevel.SandBoxFile.themeName, new Vector2(mainBounds.X + mainBounds.Width * 3 / 4 + 50, runningHeight));
            themeDropDown.Height = VerticesEngine.UI.vxLayout.GetScaledHeight(Font.LineSpacing);
            themeDropDown.SelectionChanged += (e, h) =>
            {
                // Written again on OK from the same selection.
                CurrentLevel.SandBoxFile.themeName = themeDropDown.SelectedItem.Text;
            };

            foreach (var theme in ChaoticUI.LevelThemes)
                themeDropDown.AddItem(theme.Key.ToString());

            InternalGUIManager.Add(themeDropDown);
            runningHeight = themeDropDown.Bounds.Bottom + tinyFont.LineSpacing;

            AddWhiteLabel("Items", "Set number of items\navailable here",
                new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), hw, false);

            runningHeight += VerticesEngine.UI.vxLayout.GetScaledHeight(tinyFont.LineSpacing);

            //Item amount

            int bw = 72;
            // Right-column button that opens the item count dialog, bw pixels square.
            vxButtonImageControl b = new vxButtonImageControl(Engine, new Vector2(mainBounds.X + mainBounds.Width * 3 / 4 + 50, runningHeight) + Padding,
                new Rectangle(864, 360, 72, 72), new Rectangle(864, 432, 72, 72), true)
            {
                Width = bw,
                Height = bw,
                IsShadowVisible = true
            };
            this.InternalGUIManager.Add(b);
            b.Clicked += Btn_SetItemAmount_Clicked;
            runningHeight += b.Height + tinyFont.LineSpacing;

            AddWhiteLabel("Set Criteria", "Set scoring criteria for \nthis game mode",
                new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), hw, false);

            runningHeight += VerticesEngine.UI.vxLayout.GetScaledHeight(2 * tinyFont.LineSpacing);

            var SetCriteriaBtn = new vxButtonImageControl(Engine, new Vector2(mainBounds.X + mainBounds.Width * 3 / 4 + 50, runningHeight) + Padding,
                new Rectangle(936, 360, 72, 72), new Rectangle(936, 432, 72, 72), true)
            {
                Width = bw,
                Height = bw,
                IsShadowVisible = true
            };
            this.InternalGUIManager.Add(SetCriteriaBtn);
            SetCriteriaBtn.Clicked += (e, h) =>
            {
                // Uses the mode selected at click time, so the criteria screen matches the
                // dropdown even before OK.
                VerticesEngine.vxSceneManager.AddScene(ChaoticGameModeManager.GameModes[gameModeTypeDropdown.SelectedIndex].GetCriteriaScreen());
            };

            runningHeight += SetCriteriaBtn.Height + 8;
        }

        /// <summary>
        /// LevelFile is CurrentLevel.SandBoxFile through the base property, so size and theme land
        /// in the same file; RefreshUI runs before the base handler.
        /// </summary>
        public override void OnOKButtonClicked(object sender, VerticesEngine.UI.Events.vxGuiItemClickEventArgs e)
        {
            CurrentLevel.Title = titleTxtbox.Text;
            CurrentLevel.Description = descrpTxtbox.Text;
            LevelFile.PaperSize = new Point(widthSpinner.Value, heightSpinner.Value);
            CurrentLevel.SandBoxFile.themeName = themeDropDown.SelectedItem.Text;

            CurrentLevel.RefreshUI();
            base.OnOKButtonClicked(sender, e);
        }

        void Btn_SetItemAmount_Clicked(object sender, VerticesEngine.UI.Events.vxGuiItemClickEventArgs e)
        {
            // Shown as a separate scene over this dialog.
            var d = new LevelItemCountDialog();
            VerticesEngine.vxSceneManager.AddScene(d);
        }
    }

}
