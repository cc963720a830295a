/*
 * Paints a locked-group banner under an ItemListSplitter while the player lacks enough stars
 * (shown as bolts) for that splitter's entity group. The star count is read once from the profile
 * at construction, and the group comes from the splitter it follows. Everything is drawn in Draw,
 * which also moves the panel to sit just below the splitter each time the banner shows.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class ItemListSplitterBlocker : vxPanel
    {
        int starCount;
        public Rectangle SpriteSheetRegion;

        public ChaoticBaseLevelScene CurrentLevel { get { return (ChaoticBaseLevelScene)Engine.CurrentScene; } }

        ItemListSplitter EightBitSplitter;
        object EntityGroup;

        public ItemListSplitterBlocker(vxEngine Engine, ItemListSplitter EightBitSplitter) : base(Engine, Vector2.Zero, 
            440, 
            5)
        {
            this.EightBitSplitter = EightBitSplitter;
            SpriteSheetRegion = Rectangle.Empty;
            // This is a snapshot of the profile's star count; changes made after construction are
            // not seen by Draw.
            starCount = ChaoticProfile.StarCount;
            EntityGroup = EightBitSplitter.EntityGroup;
        }


        public override void Update()
        {
            base.Update();
        }
        public override void Draw()
        {
            // This is the shortfall in stars. For example, a group that needs 10 with a profile
            // holding 7 gives 3, and the text reads "You need 3" then "more Bolts".
            int StarsNeeded = ItemSandboxButton.GetStarsNeededForGroup(EntityGroup) - starCount;

            if (StarsNeeded > 0)
            {
                // Shown only while the toolbox is open in the editor.
                if(CurrentLevel.ToolboxStatus == ToolboxStatus.Open && CurrentLevel.GamePlayType == vxStartGameMode.Blank)
                {
                    Position = EightBitSplitter.Position + new Vector2(0, 32);

                    // The rectangle is centred horizontally: half the viewport width minus 220,
                    // with a width of 440.
                    Rectangle lockRect = new Rectangle(vxGraphics.GraphicsDevice.Viewport.Width / 2 - 220, (int)Position.Y + 25, 440, 138);

                    vxGraphics.SpriteBatch.Draw(
                          vxGUITheme.SpriteSheet,
                          lockRect,
                          new Rectangle(312, 0, 458, 122),
                          Color.Black * 0.5f);

                    // After a dim black shadow pass, the white pass is shifted 5 pixels up and
                    // left to give a drop-shadow effect; the text and the bolt icon repeat the
                    // same two passes.
                    lockRect.Location -= new Point(5);
                    vxGraphics.SpriteBatch.Draw(
                          vxGUITheme.SpriteSheet,
                          lockRect,
                          new Rectangle(312, 0, 458, 122),
                          Color.White);

                    Vector2 lockImagePosition = new Vector2(lockRect.X + 65, lockRect.Y + 42);

                    vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Font, string.Format("You need {0}\nmore Bolts", StarsNeeded), lockImagePosition, Color.Black * 0.75f);
                    lockImagePosition -= new Vector2(5);
                    vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Font, string.Format("You need {0}\nmore Bolts", StarsNeeded), lockImagePosition, Color.White);


                    // The bolt icon is placed near the banner's right edge. Its shadow and white
                    // copies are offset by a few pixels from each other.
                    vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, new Rectangle(lockRect.Right - 123, lockRect.Y + 36, 72, 72), ChaoticUI.UITextureLocs.Bolt, Color.Black * 0.75f);
                    vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, new Rectangle(lockRect.Right - 128, lockRect.Y + 30, 72, 72), ChaoticUI.UITextureLocs.Bolt, Color.White);
                }
              
            }
        }
    }
}
