/*
 * Gives selected file-dialog items whitesmoke text on a blue background and leaves all drawing to
 * the base provider.
 */
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI.Controls;
using VerticesEngine.Graphics;
using VerticesEngine;
using Microsoft.Xna.Framework;
using VerticesEngine.UI;

namespace ChaoticWorkshop.SDK.UI
{
    public class FileDialoglItemArtProvider : vxFileDialoglItemArtProvider
    {
        public FileDialoglItemArtProvider() : base()
        {
            Theme.Text.SelectedColour = Color.WhiteSmoke;
            Theme.Background.SelectedColour = new Color(43, 125, 216);
        }

        /// <summary>
        /// Only delegates to the base Draw.
        /// </summary>
        public override void Draw(object guiItem)
        {
            base.Draw(guiItem);
        }
    }
}
