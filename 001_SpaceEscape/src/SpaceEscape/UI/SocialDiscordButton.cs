/*
 * Panel that slides in from the right as its alpha rises and, when clicked, opens an invite link
 * through the platform's player service. It draws a rounded theme background in a fixed
 * blue-violet that brightens on focus, with a centred label.
 */
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    public class SocialDiscordButton : vxPanel
    {
        Vector2 targetPos;
        Vector2 offScrnPos;
        Color discordColour = new Color(88, 101, 242);

        public float AuxAlpha = 1f;

        public SocialDiscordButton(Vector2 position, int Width, int Height) : base(position, Width, Height)
        {
            targetPos = Position;
            // The off-screen point is two panel widths to the right of the resting position.
            offScrnPos = Position + new Vector2(Width * 2, 0);
            Clicked += SocialDiscordButton_Clicked;
        }

        private void SocialDiscordButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            vxPlatform.Player.OpenURL("https://discord.example/invite");
        }

        public override void Draw()
        {
            // When Alpha × AuxAlpha is 1 the panel rests at targetPos; at 0.5 it is halfway out,
            // e.g. 200 px right for a 200-wide panel.
            Position = Vector2.Lerp(targetPos, offScrnPos, (1f - Alpha * AuxAlpha));

            RenderUtil.DrawThemeBackground(Bounds, HasFocus ? discordColour * 1.25f : discordColour, TransitionAlpha, 8);

            var font = vxGUITheme.Fonts.Size16;
            string txt = "Join our Discord!";
            Vector2 txtSize = font.MeasureString(txt);
            // Using half the text size as the origin centres the label on the panel.
            vxGraphics.SpriteBatch.DrawString(font, txt, Bounds.Center.ToVector2(), Color.White, Vector2.One * vxLayout.ScaleAvg, txtSize/2);
        }
    }
}
