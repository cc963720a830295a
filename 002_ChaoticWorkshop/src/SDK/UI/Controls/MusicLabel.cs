/*
 * Shows a small "Music: title by author" caption that rises from below the bottom edge shortly
 * after it is created, stays up for a while, then drops back off-screen. Timing is counted in
 * Update calls, not in time.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Controls
{
    public class MusicLabel : vxGUIControlBaseClass
    {
        vxLabel label;
        int count;

        Vector2 ReqPosition;
        int x;

        /// <summary>
        /// Builds the caption from the song at the audio manager's current index.
        /// </summary>
        public MusicLabel(vxEngine engine, int i) : this(engine, $"Music: '{vxAudioManager.Music.Songs[vxAudioManager.Music.CurrentSongIndex].Title}' by {vxAudioManager.Music.Songs[vxAudioManager.Music.CurrentSongIndex].Author}")
        {
            
        }

        public MusicLabel(vxEngine engine, string text) : base(engine)
        {
            label = new vxLabel(engine, text, Vector2.Zero);
            // Fixed left margin: 84 scaled units times 3/2.
            x = vxLayout.GetScaledSize(84) * 3/2;
            // Starts one line below the bottom edge, so the first updates bring it in from there.
            ReqPosition = new Vector2(x, vxGraphics.GraphicsDevice.Viewport.Height + Font.LineSpacing);
            Position = ReqPosition;
            Font = Fonts.FontSmall;
            label.Font = Font;
            label.IsShadowVisible = true;
        }

        public override void Update()
        {
            base.Update();
            label.Update();

            // Updates 21 to 239 hold the label on-screen, about 219 updates. Before and after
            // that, its target is below the edge.
            if (count > 20 && count < 240)
            {
                ReqPosition = new Vector2(x, vxGraphics.GraphicsDevice.Viewport.Height - Font.LineSpacing * 3/2);
            }
            else
            {
                ReqPosition = new Vector2(x, vxGraphics.GraphicsDevice.Viewport.Height + Font.LineSpacing);
            }

            // A factor of 16 here, compared with 5 for the score labels, sets how fast the caption
            // slides.
            Position = vxMathHelper.Smooth(Position, ReqPosition, 16);
            label.Position = Position;
            count++;
        }

        public override void Draw()
        {
            base.Draw();
            label.Draw();
        }
    }
}
