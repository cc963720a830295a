// Stand-in for the VerticesEngine game engine: the dialog that lists saved sandbox files.
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;

namespace VerticesEngine
{
    /// <summary>Lists the files of a folder with an extension, newest first; choosing one raises FileSelected and closes.</summary>
    public class vxSandboxFileDialog : vxDialogBase
    {
        readonly string folder;
        readonly string extension;

        /// <summary>The picture shown beside the list.</summary>
        public vxImage Image { get; private set; }
        public vxScrollPanel ScrollPanel { get; private set; }
        public event Action<string> FileSelected;

        public vxSandboxFileDialog(string folder, string extension) : base("Open", UI.vxEnumButtonTypes.OKCancel)
        {
            this.folder = folder;
            this.extension = extension;
        }

        public override void LoadContent()
        {
            base.LoadContent();
            var bounds = ArtProvider.GUIBounds;
            Image = new vxImage(Engine, vxInternalAssets.Textures.Blank, new Rectangle(bounds.X, bounds.Y, bounds.Width / 3, bounds.Height - OKButton.Height * 2));
            InternalGUIManager.Add(Image);
            ScrollPanel = new vxScrollPanel(new Vector2(bounds.X + bounds.Width / 3 + 8, bounds.Y), bounds.Width * 2 / 3 - 8, bounds.Height - OKButton.Height * 2);
            InternalGUIManager.Add(ScrollPanel);
            var files = Directory.Exists(folder) ? Directory.GetFiles(folder, "*" + extension).OrderByDescending(File.GetLastWriteTime) : Enumerable.Empty<string>();
            foreach (var file in files)
            {
                var item = new vxScrollPanelItem(Path.GetFileNameWithoutExtension(file));
                item.Clicked += (s, e) => Choose(file);
                ScrollPanel.AddItem(item);
            }
        }

        void Choose(string file)
        {
            ExitScreen();
            FileSelected?.Invoke(file);
        }
    }
}
