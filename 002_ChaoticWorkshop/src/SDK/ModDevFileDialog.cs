/*
 * Lists each direct subfolder of the mods "dev" directory that holds a modconfig.json, and lets
 * the user pick one. On OK it opens a ModDevUploadDialog for the picked config. LoadContent
 * creates the directory if it is absent, places an intro label with a scroll panel below it, and
 * fills the panel through AddScrollItem. A click makes the clicked row the single toggled row and
 * records it in SelectedDialogItem, while a double-click selects the OK button. OK with nothing
 * picked leaves the dialog open; Cancel closes it.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK
{
    public class ModDevFileDialog : vxDialogBase
    {
        public vxScrollPanel ScrollPanel;

        ModDevDialogItem SelectedDialogItem;

        public ModDevFileDialog() : base("Development Mods", vxEnumButtonTypes.OKCancel) { }

        public vxLabel GetLabel()
        {
            vxLabel label = new vxLabel(Engine, "", Vector2.Zero);

            label.Theme.Text = new vxColourTheme(Color.Black);
            label.IsShadowVisible = true;
            label.ShadowColour = Color.Black * 0.5f;
            label.ShadowOffset = new Vector2(1f);

            InternalGUIManager.Add(label);

            label.Font = vxGUITheme.Fonts.FontSmall;

            return label;
        }

        public override void LoadContent()
        {
            base.LoadContent();

            string devModsPath = Path.Combine(vxIO.PathToMods, "dev");

            if (!Directory.Exists(devModsPath))
            {
                Directory.CreateDirectory(devModsPath);
            }

            string introText = $"Below are all Dev Mods in: {devModsPath}";
            vxLabel label = GetLabel();
            // The label sits at the top-left of the dialog's GUI area, two paddings down.
            label.Position = new Vector2(ArtProvider.GUIBounds.X, ArtProvider.GUIBounds.Y + ArtProvider.Padding.Y * 2);
            label.Text = vxExtensions.WrapString(label.Font, introText, ArtProvider.GUIBounds.Width - 20, 1f);
            InternalGUIManager.Add(label);

            // The panel starts just under the label. Its height is the GUI height minus the OK
            // button height minus twelve paddings, e.g. 400 - 32 - 12*4 = 320.
            ScrollPanel = new vxScrollPanel(Engine,
                new Vector2(ArtProvider.GUIBounds.X, ArtProvider.GUIBounds.Y + ArtProvider.Padding.Y * 2 + label.Height),
                ArtProvider.GUIBounds.Width,
                ArtProvider.GUIBounds.Height - OKButton.Bounds.Height - (int)(ArtProvider.Padding.Y) * 12);

            InternalGUIManager.Add(ScrollPanel);

            // Subfolders without a modconfig.json are skipped, and nested folders are not
            // searched.
            foreach (string dir in Directory.GetDirectories(devModsPath))
            {
                Console.WriteLine(dir);

                if (File.Exists(Path.Combine(dir, "modconfig.json")))
                {
                    AddScrollItem(vxModConfig.Load(dir));
                }
            }
        }

        void AddScrollItem(vxModConfig config)
        {
            var control = new ModDevDialogItem(Engine, config);
            control.Clicked += OnItemClicked;
            control.DoubleClicked += (e, h) => { OKButton.Select(); };

            // Replaces the row's starting width with the viewport width less four paddings, e.g.
            // 1280 - 4*4 = 1264.
            control.Width = vxGraphics.GraphicsDevice.Viewport.Width - 4 * (int)ArtProvider.Padding.X;

            // A row whose text (the config Name) is empty is built but never added to the panel.
            if (control.Text != "")
            {
                ScrollPanel.AddItem(control);
            }
            // Scrolls back to the top after each add.
            ScrollPanel.ScrollBar.TravelPosition = 0;
        }

        public void OnItemClicked(object sender, vxGuiItemClickEventArgs e)
        {
            OKButton.IsEnabled = true;

            // All rows are cleared first so that only the clicked row ends up toggled.
            foreach (var control in ScrollPanel.Items)
            {
                control.ToggleState = false;
            }

            e.GUIitem.ToggleState = true;
            // SelectedDialogItem changes only when the clicked control is a ModDevDialogItem;
            // other controls are toggled but not recorded.
            if (e.GUIitem is ModDevDialogItem)
            {
                SelectedDialogItem = (ModDevDialogItem)e.GUIitem;
            }
        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (SelectedDialogItem != null)
            {
                vxSceneManager.AddScene(new ModDevUploadDialog(SelectedDialogItem.config));

                ExitScreen();
            }
        }

        public override void OnCancelButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            ExitScreen();
        }
    }
}
