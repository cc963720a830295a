/*
 * Draws the loading screen each frame: a black overlay, an animated "loading" label near the
 * bottom-right corner with a drop shadow, and a progress bar to its left filled by the screen's
 * LoadedPercentage, all faded by the screen's TransitionAlpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Screens.Async;
using VerticesEngine.UI;
using VerticesEngine.UI.Themes;
using VerticesEngine.Graphics;

namespace SpaceEscape.UI
{
	public class LoadingScreenRenderer : vxLoadingScreenRenderer
	{
		float m_loadAnimationTimer = 0;

		public override void Draw(vxLoadingScreen screen)
		{
			SpriteFont txtFont = vxGUITheme.Fonts.Size12;
			string text = "loading";
			Viewport viewport = vxScreen.Viewport;
			Vector2 size = new Vector2(viewport.Width, viewport.Height);
			// Measured with three dots so the label's position stays fixed while the dot count
			// changes.
			Vector2 font_size = txtFont.MeasureString(text + "...");
			// 95% of the free space; e.g. a 1280×720 viewport with a 100×20 label puts it at
			// (1121, 665).
			Vector2 pos = (size - font_size) * 95 / 100;

			Color textColor = vxSceneManager.LoadingScreenTextColor * screen.TransitionAlpha;

			// Adds about one 60 fps frame per call, giving five dot steps per second that cycle
			// from 0 to 4 dots.
			m_loadAnimationTimer += 0.0167f;
			int numDots = (int)(m_loadAnimationTimer * 5) % 5;
			text += new string('.', numDots);

			SpriteBatch.Begin("Loading Screen");

			SpriteBatch.Draw(DefaultTexture, vxGraphics.FinalViewport.Bounds, Color.Black*screen.TransitionAlpha);

			SpriteBatch.DrawString(txtFont, text, pos + vxLayout.GetScaledSize(Vector2.One * 8), Color.Black * 0.5f);
			SpriteBatch.DrawString(txtFont, text, pos, textColor);

			//progress bar;
			var lineSpacing = (int)txtFont.LineSpacing;
			var emptyBar = vxLayout.GetRect(64f, pos.Y, pos.X - 128f, lineSpacing);
			// Same rectangle as the empty bar with its width scaled by LoadedPercentage, so 0.5
			// fills half.
			var fillBar = vxLayout.GetRect(64f, pos.Y, (pos.X - 128f) * screen.LoadedPercentage, lineSpacing);

			SpriteBatch.Draw(DefaultTexture, emptyBar, Color.Black * 0.5f * screen.TransitionAlpha);
			SpriteBatch.Draw(DefaultTexture, fillBar, Color.White * screen.TransitionAlpha);

			SpriteBatch.End();
		}
	}
}
