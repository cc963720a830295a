/*
 * Positions and decorates menu screens. UpdateMenuEntryLocations stacks the entries downward from
 * a start point, each centred horizontally, and slides them during transitions. SetTitlePosition
 * places the title near the top, centred by its measured size. For non-main menus with a title,
 * Draw paints a translucent backing behind the title before the base draws the rest.
 */
using System;
using VerticesEngine.Graphics;
using Microsoft.Xna.Framework;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI;

using VerticesEngine.UI.Menus;

namespace ChaoticWorkshop.SDK.UI
{
    public class MenuArtProvider : vxMenuScreenArtProvider
    {
        public MenuArtProvider() : base()
        {

            TitleSpriteSheetRegion = new Rectangle(312, 0, 458, 122);
            IsTitleTextShadowVisible = true;
            TitleShadowAlpha = 0.75f;
            TitleColor = Color.White;
        }

        protected override void UpdateMenuEntryLocations(vxMenuBaseScreen MenuScreen)
        {
            // This is the total stack height, one entry height plus the vertical margin per entry.
            // Four entries 60 high with a margin of 10 give 280.
            int height = 0;
            foreach (vxMenuEntry me in MenuScreen.MenuEntries)
            {
                height += me.Height + (int)Margin.Y;
            }


            // A main menu starts at the screen centre. Other menus start below the title region,
            // but no lower than viewport height minus the stack height. At scale 1 on 720 pixels
            // with a 280 stack, that is min(122 + 150, 440) = 272.
            if (MenuScreen.IsMainMenu)
            { MenuStartPosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2, vxGraphics.GraphicsDevice.Viewport.Height / 2); }
            else
            { MenuStartPosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2, Math.Min(TitleSpriteSheetRegion.Bottom + (vxLayout.Scale.Y * 150), vxGraphics.GraphicsDevice.Viewport.Height - height)); }

            // Squaring the transition position eases the slide: 0.5 gives 0.25, which is a 64
            // pixel shift per step below.
            float transitionOffset = (float)Math.Pow(MenuScreen.TransitionPosition, 2);
            Vector2 position = MenuStartPosition;
            for (int i = 0; i < MenuScreen.MenuEntries.Count; i++)
            {
                vxMenuEntry menuEntry = MenuScreen.MenuEntries[i];

                // set the location for the next entry
                NextMenuItemOffset = new Vector2(0, menuEntry.Height + Margin.Y);

                // each entry is to be centered horizontally
                position.X = MenuStartPosition.X;

                // The shift is applied to the running position inside the loop, so it adds up:
                // entry i moves (i + 1) times the shift. Entries slide up while transitioning on
                // and down otherwise.
                if (MenuScreen.ScreenState == ScreenState.TransitioningOn)
                    position.Y -= transitionOffset * 256;
                else
                    position.Y += transitionOffset * 256;

                menuEntry.Position = position;


                // move down for the next entry the size of this entry
                position += NextMenuItemOffset;
            }
        }

        public override void SetTitlePosition(vxMenuBaseScreen MenuScreen)
        {
            // Both the half-width and the top offset of 80 are multiplied by Scale, and then half
            // the scaled title size is subtracted.
            TitlePosition = new Vector2(vxGraphics.GraphicsDevice.Viewport.Width / 2, 80) * vxLayout.Scale - (vxGUITheme.Fonts.FontTitle.MeasureString(MenuScreen.MenuTitle) / 2 * vxLayout.Scale);
            TitlePadding = new Vector2(100, 40) * vxLayout.Scale;
        }

        public override void Draw(object guiItem)
        {
            vxMenuBaseScreen screen = (vxMenuBaseScreen)guiItem;
            // There is no backing for an empty title or for the main menu.
            if (IsTitleVisible && screen.MenuTitle != "" && !screen.IsMainMenu)
            {
                // The backing is sized from the menu Font, not the title font, scaled, plus
                // TitlePadding on each side.
                Rectangle titleBounds = new Rectangle((int)(TitlePosition.X - TitlePadding.X), (int)(TitlePosition.Y - TitlePadding.Y), (int)(((Font.MeasureString(screen.MenuTitle) * vxLayout.Scale).X + (TitlePadding.X * 2))), (int)((Font.MeasureString(screen.MenuTitle) * vxLayout.Scale).Y + (TitlePadding.Y * 2)));


                if (IsTitleBackgroundVisible)
                    SpriteBatch.Draw(vxGUITheme.SpriteSheet, titleBounds, TitleSpriteSheetRegion, Color.Black * 0.5f * screen.TransitionAlpha);
            }

            base.Draw(guiItem);

        }
    }
}
