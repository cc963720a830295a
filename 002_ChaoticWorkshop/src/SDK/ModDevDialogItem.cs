/*
 * A togglable scroll-panel row standing for one mod config, labelled with the config's Name and
 * exposing its Author and Description. The constructor styles the row and tries to load a
 * preview.png from the mod's folder. Drawing is handed to a ModDevDialogItemArtProvider. Selection
 * lives only in ToggleState, which ThisSelect sets and UnSelect clears.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Plugins;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using VerticesEngine.Utilities;

namespace ChaoticWorkshop.SDK
{
    class ModDevDialogItem : vxScrollPanelItem
    {
        public bool IsProcessed;

        public ModDevDialogItemArtProvider ArtProvider;
        public Texture2D ModPreviewImg;

        public string Author { get { return config.Author; } }

        public string Description { get { return config.Description; } }

        public vxModConfig config { get; private set; }

        Rectangle downloadLoc = new Rectangle(925, 674, 32, 32);
        Rectangle downloadedLoc = new Rectangle(893, 674, 32, 32);

        public ModDevDialogItem(vxEngine Engine, vxModConfig config) : base(Engine, config.Name, Vector2.Zero)
        {
            Padding = new Vector2(4);

            this.config = config;

            Position = Position;
            OriginalPosition = Position;

            Height = 128;
            // This wide width is a starting value; ModDevFileDialog.AddScrollItem replaces it with
            // a width based on the viewport.
            Width = 3000;

            IsTogglable = true;

            Theme = new vxGUIControlTheme(
                new vxColourTheme(new Color(.15f, .15f, .15f, .5f), Color.DarkOrange, Color.DeepSkyBlue, new Color(.15f, .15f, .15f, .15f)),
                new vxColourTheme(Color.LightGray, Color.LightGray, Color.LightGray, Color.DimGray)
                );

            // If loading the preview throws, the exception is logged and ModPreviewImg stays null,
            // so the row is still built.
            try
            {
                string previewPath = Path.Combine(config.Path, "preview.png");
                ModPreviewImg = vxIO.LoadImage(previewPath);
            }
            catch (System.Exception ex) { vxConsole.WriteException(this, ex); }
            ArtProvider = new ModDevDialogItemArtProvider();
        }

        public override void ThisSelect()
        {
            ToggleState = true;
        }

        public override void UnSelect()
        {
            ToggleState = false;
        }

        /// <summary>
        /// The art provider receives this item and does all the drawing, so it can read the config,
        /// preview image and toggle state.
        /// </summary>
        public override void Draw()
        {
            ArtProvider.Draw(this);
        }
    }
}
