namespace ChaoticWorkshop.SDK
{
    using Microsoft.Xna.Framework;
    using VerticesEngine;
    using VerticesEngine.Graphics;
    using VerticesEngine.UI;
    using VerticesEngine.UI.Controls;
    using VerticesEngine.UI.Events;
    using VerticesEngine.UI.MessageBoxs;

    /// <summary>
    /// The level editor's GUI: the toolbar along the top (file, undo and redo, the item tools,
    /// test mode and the level's dialogs), the properties tab on the right, the share button and
    /// the button that ends a test.
    /// </summary>
    public partial class ChaoticBaseLevelScene
    {
        private void AddEditorGUIItems()
        {
            // Built again when the screen size changes, so the earlier items go first.
            UnloadGUIItem(EditorToolbar);
            UnloadGUIItem(PropertiesTabControl);
            UnloadGUIItem(ShareLevelButton);
            UnloadGUIItem(EndTestEditorButton);

            int size = vxLayout.GetScaledSize(InitToolBarBtnSize);
            var viewport = vxGraphics.GraphicsDevice.Viewport;

            // Along the top: a test slides it up by ToolBarBtnSize, out of view.
            EditorToolbar = new vxToolbar(Engine, new Vector2(vxLayout.GetScaledSize(8), vxLayout.GetScaledSize(4)), size);
            EditorToolbar.OriginalPosition = EditorToolbar.Position;

            AddToolbarItem(0, 504, "New", Event_NewFileToolbarItem_Clicked);
            AddToolbarItem(72, 504, "Open", Event_OpenFileToolbarItem_Clicked);
            AddToolbarItem(144, 504, "Save", (sender, e) => SaveFile(true));
            AddToolbarItem(720, 504, "Save As", Event_SaveAsFileToolbarItem_Clicked);
            UndoToolbarItem = AddToolbarItem(216, 504, "Undo", UndoToolbarItem_Clicked);
            RedoToolbarItem = AddToolbarItem(288, 504, "Redo", RedoToolbarItem_Clicked);
            AddItemToolbarItem = AddToolbarItem(576, 216, "Add Item", EditorToolBoxBtn_Clicked);
            MirrorItemToolbarItem = AddToolbarItem(936, 216, "Mirror Item", MirrorItemToolbarItem_Clicked);
            TrashItemToolbarItem = AddToolbarItem(0, 360, "Delete Item", TrashBtn_Clicked);
            TogglePanRotToolbarItem = AddToolbarItem(720, 216, "Move or Rotate", TogglePanRotToolbarItem_Clicked);
            ToggleSnapToolbarItem = AddToolbarItem(864, 216, "Snap", ToggleSnapToolbarItem_Clicked, true);
            ZoomWindowToolbarItem = AddToolbarItem(792, 504, "Zoom Window", ToggleZoomWindowToolbarItem_Clicked, true);
            TogglePropertiesToolbarItem = AddToolbarItem(360, 504, "Properties", TogglePropertiesToolbarItem_Clicked, true);
            AddToolbarItem(432, 504, "Add Level Criteria", AddLevelCriteriaEditorButton_Clicked);
            AddToolbarItem(504, 504, "Level Settings", LevelSettingsToolbarItem_Clicked);
            AddToolbarItem(576, 504, "Level Info", ShowLevelInfo_Clicked);
            ToggleTestModeToolbarItem = AddToolbarItem(648, 504, "Solution Test Mode", ToggleTestModeToolbarItem_Clicked, true);
            AddToolbarItem(144, 360, "Test Level", TestLevelEditorButton_Clicked);

            UIManager.Add(EditorToolbar);

            // The properties of the selected items, on a tab that slides in from the right.
            int tabWidth = vxLayout.GetScaledSize(420);
            int tabHeight = viewport.Height - size * 4;
            PropertiesTabControl = new vxSlideTabControl(Engine, tabWidth, tabHeight, new Vector2(viewport.Width - tabWidth, size * 2));
            PropertiesTabControl.OriginalPosition = PropertiesTabControl.Position;
            PropertiesTabPage = new vxSlideTabPage(PropertiesTabControl, "Properties");
            PropertiesTabControl.AddItem(PropertiesTabPage);
            PropertiesControl = new vxPropertiesControl(Engine, Vector2.Zero, tabWidth, tabHeight);
            PropertiesControl.OriginalPosition = Vector2.Zero;
            PropertiesTabPage.AddItem(PropertiesControl);
            UIManager.Add(PropertiesTabControl);

            ShareLevelButton = new vxButtonImageControl(Engine, new Vector2(viewport.Width - size - vxLayout.GetScaledSize(16), viewport.Height - size - vxLayout.GetScaledSize(16)),
                new Rectangle(792, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(792, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = size,
                Height = size,
                IsShadowVisible = true,
                ToolTip = "Share Level"
            };
            ShareLevelButton.Clicked += (sender, e) => vxSceneManager.AddScene(new UploadBlueprintDialog(this));
            ShareLevelButton.Clicked += OnShareButtonClicked;
            ShareLevelButton.IsEnabled = FileName != "";
            UIManager.Add(ShareLevelButton);

            // Shown while a test runs, on the left below the simulation buttons; editing slides it
            // two widths left, out of view. It asks before the test ends.
            EndTestEditorButton = new vxButtonImageControl(Engine, new Vector2(vxLayout.GetScaledSize(16), vxLayout.GetScaledSize(160)),
                new Rectangle(216, 360, InitToolBarBtnSize, InitToolBarBtnSize), new Rectangle(216, 432, InitToolBarBtnSize, InitToolBarBtnSize), true)
            {
                Width = size,
                Height = size,
                IsShadowVisible = true,
                ToolTip = "End Test"
            };
            EndTestEditorButton.OriginalPosition = EndTestEditorButton.Position;
            EndTestEditorButton.Clicked += (sender, e) =>
            {
                var msgBx = new vxMessageBox("End the test and go back\nto editing the level?", "End Test");
                msgBx.Accepted += MsgBx_editor_Accepted;
                vxSceneManager.AddScene(msgBx);
            };
            UIManager.Add(EndTestEditorButton);

            SnapMode = SnapMode;
            SelectionMode = SelectionMode;
            IsZoomWindowEnabled = IsZoomWindowEnabled;
        }

        /// <summary>A toolbar button of the GUI sheet: its image at (x, y), its hover image one row below.</summary>
        private vxToolbarButton AddToolbarItem(int x, int y, string toolTip, System.EventHandler<vxGuiItemClickEventArgs> clicked, bool isTogglable = false)
        {
            var item = new vxToolbarButton(Engine, new Rectangle(x, y, InitToolBarBtnSize, InitToolBarBtnSize),
                new Rectangle(x, y + InitToolBarBtnSize, InitToolBarBtnSize, InitToolBarBtnSize));
            item.ToolTip = toolTip;
            item.IsTogglable = isTogglable;
            item.Clicked += clicked;
            EditorToolbar.AddItem(item);
            return item;
        }
    }
}
