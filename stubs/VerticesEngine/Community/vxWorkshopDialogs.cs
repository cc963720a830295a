// Stand-in for the VerticesEngine game engine: the workshop search screens and the mod manager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace VerticesEngine.Community.Dialogs
{
    /// <summary>Searches the workshop in the background while it shows; then opens the results and leaves.</summary>
    public class vxWorkshopSearchBusyScreen : vxMessageBox
    {
        public vxWorkshopSearchCriteria Criteria { get; }
        Task search;

        public vxWorkshopSearchBusyScreen(vxWorkshopSearchCriteria criteria) : base("Searching the Workshop...", "Workshop", vxEnumButtonTypes.None)
        {
            Criteria = criteria;
        }

        public override void LoadContent()
        {
            base.LoadContent();
            search = Task.Run(() => vxPlayerProfileManager.DefaultProfile.Search(Criteria));
        }

        /// <summary>Escape leaves without the results.</summary>
        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e) => ExitScreen();

        public override void Update()
        {
            base.Update();
            if (search == null || !search.IsCompleted || IsExiting)
                return;
            if (search.IsFaulted)
                vxConsole.WriteException(this, search.Exception.GetBaseException());
            search = null;
            vxSceneManager.AddScene(new vxWorkshopSearchResultDialog(0));
            ExitScreen();
        }
    }

    /// <summary>
    /// A page of the last search's results: a row per item (preview, title, author, description).
    /// A click chooses a row; OK or a double click opens the chosen item through the game;
    /// Next / Previous turn the pages.
    /// </summary>
    public class vxWorkshopSearchResultDialog : vxDialogBase
    {
        public const int ItemsPerPage = 20;
        public int Page { get; }
        public List<vxIWorkshopItem> Items { get; } = new List<vxIWorkshopItem>();
        public vxIWorkshopItem SelectedItem { get; private set; }
        vxScrollPanel panel;
        readonly List<Texture2D> previews = new List<Texture2D>();

        public vxWorkshopSearchResultDialog(int page) : base("Workshop", vxEnumButtonTypes.OKCancel)
        {
            Page = Math.Max(0, page);
            lock (vxWorkshop.LastSearchResults)
                Items.AddRange(vxWorkshop.LastSearchResults.Skip(Page * ItemsPerPage).Take(ItemsPerPage));
        }

        public override void LoadContent()
        {
            base.LoadContent();
            var area = ArtProvider.GUIBounds;
            panel = new vxScrollPanel(Engine, area.Location.ToVector2(), area.Width, area.Height - OKButton.Height - (int)ArtProvider.Padding.Y * 2);
            InternalGUIManager.Add(panel);
            if (Items.Count == 0)
                panel.AddItem(new vxLabel(Engine, Page == 0 ? "Nothing was found." : "There are no more results.", Vector2.Zero));
            foreach (var item in Items)
            {
                Texture2D preview = File.Exists(item.PreviewImagePath) ? Texture2D.FromFile(vxGraphics.GraphicsDevice, item.PreviewImagePath) : null;
                if (preview != null)
                    previews.Add(preview);
                var row = new vxScrollPanelItem(Engine, item.Title + "  (" + item.Author + ")\n" + item.Description, Vector2.Zero, preview, panel.Items.Count)
                {
                    ArtProvider = vxGUITheme.ArtProviderForFileDialogItem,
                    Height = vxLayout.GetScaledSize(96)
                };
                row.Clicked += (s, e) => Choose(row, item);
                row.DoubleClicked += (s, e) => Open();
                panel.AddItem(row);
            }
            var pageButtons = new List<vxButtonControl>();
            if (Page > 0)
            {
                var previous = new vxButtonControl(Engine, "Previous", Vector2.Zero);
                previous.Clicked += (s, e) => TurnPage(Page - 1);
                pageButtons.Add(previous);
            }
            bool hasMore;
            lock (vxWorkshop.LastSearchResults)
                hasMore = vxWorkshop.LastSearchResults.Count > (Page + 1) * ItemsPerPage;
            if (hasMore)
            {
                var next = new vxButtonControl(Engine, "Next", Vector2.Zero);
                next.Clicked += (s, e) => TurnPage(Page + 1);
                pageButtons.Add(next);
            }
            float x = area.X;
            foreach (var button in pageButtons)
            {
                button.Position = new Vector2(x, OKButton.Position.Y);
                x += button.Width + ArtProvider.ButtonBuffer;
                InternalGUIManager.Add(button);
            }
        }

        void Choose(vxScrollPanelItem row, vxIWorkshopItem item)
        {
            foreach (var other in panel.Items.OfType<vxScrollPanelItem>())
                other.UnSelect();
            row.ThisSelect();
            SelectedItem = item;
        }

        void TurnPage(int page)
        {
            vxSceneManager.AddScene(new vxWorkshopSearchResultDialog(page), ControllingPlayer);
            ExitScreen();
        }

        void Open()
        {
            if (SelectedItem == null)
                return;
            ExitScreen();
            vxEngine.Instance.Game.OnWorkshopItemOpen(SelectedItem);
        }

        /// <summary>Opens the chosen item; with none chosen it only closes.</summary>
        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            if (SelectedItem != null)
                Open();
            else
                base.OnOKButtonClicked(sender, e);
        }

        public override void UnloadContent()
        {
            foreach (var preview in previews)
                preview.Dispose();
            previews.Clear();
            base.UnloadContent();
        }
    }
}

namespace VerticesEngine.UI.Dialogs
{
    /// <summary>
    /// Lists the mods found under the mods folder (each a folder with its modconfig.json); a click
    /// shows a mod's details. Its Upload Mod and Get Mod SDK buttons call the game's OnUploadMod
    /// and OnGetModSDK.
    /// </summary>
    public class vxModManagerDialog : vxDialogBase
    {
        public List<vxModConfig> Mods { get; } = new List<vxModConfig>();
        public vxModConfig SelectedMod { get; private set; }
        vxScrollPanel panel;
        vxLabel details;
        readonly List<Texture2D> previews = new List<Texture2D>();

        public vxModManagerDialog(string title) : base(string.IsNullOrEmpty(title) ? "Mods" : title, vxEnumButtonTypes.OK) { }

        public override void LoadContent()
        {
            base.LoadContent();
            foreach (var folder in Directory.GetDirectories(vxIO.PathToMods).OrderBy(f => f))
                if (File.Exists(Path.Combine(folder, vxModConfig.FileName)))
                    Mods.Add(vxModConfig.Load(folder));
            var area = ArtProvider.GUIBounds;
            int listWidth = area.Width * 2 / 3;
            panel = new vxScrollPanel(Engine, area.Location.ToVector2(), listWidth, area.Height - OKButton.Height - (int)ArtProvider.Padding.Y * 2);
            InternalGUIManager.Add(panel);
            details = new vxLabel(Engine, Mods.Count == 0 ? "No mods were found in\n" + vxIO.PathToMods : "", new Vector2(area.X + listWidth + ArtProvider.Padding.X, area.Y))
            {
                Font = vxGUITheme.Fonts.FontSmall,
                MaxWidth = (int)((area.Width - listWidth - ArtProvider.Padding.X) / vxLayout.ScaleAvg),
                Scale = vxLayout.ScaleAvg
            };
            details.Text = details.Text;
            InternalGUIManager.Add(details);
            foreach (var mod in Mods)
            {
                string previewPath = Path.Combine(mod.Path, "preview.png");
                Texture2D preview = File.Exists(previewPath) ? Texture2D.FromFile(vxGraphics.GraphicsDevice, previewPath) : null;
                if (preview != null)
                    previews.Add(preview);
                var row = new vxScrollPanelItem(Engine, mod.Name + (string.IsNullOrEmpty(mod.Author) ? "" : "  (" + mod.Author + ")"), Vector2.Zero, preview, panel.Items.Count)
                {
                    ArtProvider = vxGUITheme.ArtProviderForFileDialogItem,
                    Height = vxLayout.GetScaledSize(72)
                };
                row.Clicked += (s, e) =>
                {
                    foreach (var other in panel.Items.OfType<vxScrollPanelItem>())
                        other.UnSelect();
                    row.ThisSelect();
                    SelectedMod = mod;
                    details.Text = mod.Name + "\n\n" + mod.Description + "\n\n" + mod.Path;
                };
                panel.AddItem(row);
            }
            var upload = new vxButtonControl(Engine, "Upload Mod", Vector2.Zero);
            upload.Clicked += (s, e) => vxEngine.Instance.Game.OnUploadMod();
            var sdk = new vxButtonControl(Engine, "Get Mod SDK", Vector2.Zero);
            sdk.Clicked += (s, e) => vxEngine.Instance.Game.OnGetModSDK();
            upload.Position = new Vector2(area.X, OKButton.Position.Y);
            sdk.Position = new Vector2(area.X + upload.Width + ArtProvider.ButtonBuffer, OKButton.Position.Y);
            InternalGUIManager.Add(upload);
            InternalGUIManager.Add(sdk);
        }

        public override void UnloadContent()
        {
            foreach (var preview in previews)
                preview.Dispose();
            previews.Clear();
            base.UnloadContent();
        }
    }
}
