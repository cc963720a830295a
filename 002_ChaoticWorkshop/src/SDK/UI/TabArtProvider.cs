/*
 * Only restyles tab-page tabs, setting their padding, the sprite-sheet region of the tab art and a
 * white and orange background theme.
 */
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using Microsoft.Xna.Framework;

namespace ChaoticWorkshop.SDK.UI
{
    public class TabArtProvider : vxTabPageTabArtProvider
    {
        public TabArtProvider()
        {
            Padding = new Vector2(20, 10);
            SpriteSheetRegion = new Rectangle(24, 0, 216, 72);
            Theme.Background = new vxColourTheme(Color.White, Color.Orange);
        }
    }
}
