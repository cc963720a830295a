/*
 * Plays a timed title card over a level: two thin white bars grow at screen centre, slide apart
 * while a headline and a smaller subline fade in between them, close again, then shrink away. The
 * constructor localizes both strings, derives the stage frame thresholds from Stage1, and measures
 * the text to size the bar spread and a shrink factor for over-wide headlines. Draw advances a
 * frame counter and sets target alphas and bar positions for the current stage. It then eases the
 * drawn alphas toward those targets before drawing the bars, shadows and text. Nothing is counted
 * or drawn while the level's IsStartBackground is true, so the timeline only runs once that flag
 * clears.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.Utilities;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
	public class InGameMessage : vxGUIControlBaseClass
	{
		public float Rotation;
		public float Scale;
		public Vector2 Origin;

		/// <summary>
		/// Casts the current scene on every access, so reading it while a scene of another type is
		/// current throws InvalidCastException.
		/// </summary>
		public LevelScreenBaseClass Level => (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;

		private string Subtext;

		private Vector2 txtSize;
		private Vector2 subTxtSize;

		private float topScale = 1;
		private float subScale;
		private int gapsize;

		SpriteFont SubFont;
		Vector2 SubOrigin;

		Rectangle boundsLeft;
		Rectangle boundsRight;
		/// <summary>
		/// Counts Draw calls made while the card is active; the stage thresholds are compared
		/// against it, so timing is per frame rather than per second.
		/// </summary>
		int count = 0;
		int gap = 0;
		/// <summary>
		/// ReqAlpha and ReqBarAlpha are the targets set by the current stage; mAlpha and mbarAlpha
		/// are the eased values actually drawn.
		/// </summary>
		float ReqAlpha;
		float mAlpha;
		float mbarAlpha;
		float ReqBarAlpha;

		int Stage1;
		int Stage2;
		int Stage3;
		int Stage4;
		int Stage5;
		int gapHeight;

		public InGameMessage(string textKey, string subtextKey, int Stage1 = 30) : base(Vector2.Zero)
		{
			Text = vxLocalizer.GetText(textKey);
			Subtext = vxLocalizer.GetText(subtextKey);

			// With the default Stage1 of 30 the thresholds are 60, 200 and 300: bars grow on
			// frames 31–59, spread on 61–199, close on 201–299 and shrink after 300.
			this.Stage1 = Stage1;
			Stage2 = Stage1 + 30;
			Stage3 = Stage2 + 140;
			Stage4 = Stage3 + 100;
			Stage5 = 300;

			ShadowOffset = new Vector2(3);

			Font = vxGUITheme.Fonts.Size24;
			SubFont = vxGUITheme.Fonts.Size16;
			Width = (int)Font.MeasureString(Text).X;
			Width = (int)Font.MeasureString(Text).X;
			Bounds = new Rectangle((int)(Position.X - Padding.X), (int)(Position.Y - Padding.Y / 2), Width, (int)(Font.MeasureString(Text).Y + Padding.Y / 2));

			Position = new Vector2(Viewport.Width / 2, Viewport.Height / 2);

			txtSize = Font.MeasureString(Text);
			subTxtSize = SubFont.MeasureString(Subtext);

			Origin = txtSize / 2;
			SubOrigin = SubFont.MeasureString(Subtext) / 2;

			boundsLeft = new Rectangle(0, 0, vxLayout.GetScaledSize(3), 0);
			boundsRight = new Rectangle(0, 0, vxLayout.GetScaledSize(3), 0);

			mAlpha = 0;

			Position = new Vector2(Viewport.Width / 2, Viewport.Height / 2 - 10);

			ShadowTransparency = 0.55f;

			// Half the wider of the two strings plus 20, scaled, so the bars end up just outside
			// the text; e.g. a 300-wide headline at ScaleAvg 1 gives 170.
			gapsize = (int)(vxLayout.ScaleAvg * (Math.Max(subTxtSize.X, txtSize.X) / 2 + 20));

			Scale = vxLayout.ScaleAvg;
			txtSize = Font.MeasureString(Text);

			// If the scaled headline is wider than the screen, it is shrunk to fit with a small
			// margin; e.g. 800 wide at Scale 1.5 on a 1000-wide screen gives 1000/1200 − 0.05 ≈
			// 0.78.
			if (txtSize.X * Scale > vxScreen.Width)
			{
				topScale = vxScreen.Width / (txtSize.X * Scale) - 0.05f;
			}
		}

		public override void Draw()
		{
			base.Draw();

			if (Level.IsStartBackground == false) {
				gapHeight = vxLayout.GetScaledHeight(64);
				count++;

				// Stage 1: the bars sit 2 px either side of centre and grow toward gapHeight
				// through vxMathHelper.Smooth, while the text target stays hidden.
				if (count > Stage1 && count < Stage2) {
					gap = 2;
					boundsLeft.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsLeft.Height / 2);
					boundsLeft.Height = vxMathHelper.Smooth(boundsLeft.Height, gapHeight, 12);

					boundsRight.Location = new Point(Viewport.Width / 2 + gap, Viewport.Height / 2 - boundsRight.Height / 2);
					boundsRight.Height = vxMathHelper.Smooth(boundsRight.Height, gapHeight, 12);
					ReqBarAlpha = 1;
					ReqAlpha = 0;
				} else if (count > Stage2 && count < Stage3) {

					// Only on the first frame of stage 2, so the sound plays once.
					if (count == Stage2 + 1) {
						vxAudioManager.PlaySound(Level.LocalPlayerShip, SoundEffectKey.ShipDeploy);
					}

					gap = vxMathHelper.Smooth(gap, gapsize, 6);
					boundsLeft.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsLeft.Height / 2);

					boundsRight.Location = new Point(Viewport.Width / 2 + gap, Viewport.Height / 2 - boundsLeft.Height / 2);
					ReqAlpha = 0;
					// The text waits 20 frames into the spread before fading in, so it appears
					// once the bars have opened.
					if (count > Stage2 + 20) {
						ReqAlpha = 1;
					}
				} else if (count > Stage3 && count < Stage4) {
					// Stage 3: the bars move back toward centre and the text target drops to zero.
					gap = vxMathHelper.Smooth(gap, 1, 6);

					boundsLeft.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsLeft.Height / 2);

					boundsRight.Location = new Point(Viewport.Width / 2 + gap, Viewport.Height / 2 - boundsLeft.Height / 2);
					ReqAlpha = 0;
				} else if (count > Stage4) {
					boundsLeft.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsLeft.Height / 2);
					boundsLeft.Height = vxMathHelper.Smooth(boundsLeft.Height, 0, 8);

					boundsRight.Location = new Point(Viewport.Width / 2 - gap, Viewport.Height / 2 - boundsRight.Height / 2);
					boundsRight.Height = vxMathHelper.Smooth(boundsRight.Height, 0, 8);
					ReqBarAlpha = 0;
				}

				// Easing the drawn alphas instead of setting them makes each stage change a fade
				// rather than a jump.
				mAlpha = vxMathHelper.Smooth(mAlpha, ReqAlpha, 6);
				mbarAlpha = vxMathHelper.Smooth(mbarAlpha, ReqBarAlpha, 6);

				SpriteBatch.Draw(DefaultTexture, boundsLeft, Color.White * mbarAlpha);
				SpriteBatch.Draw(DefaultTexture, boundsRight, Color.White * mbarAlpha);

				// Each string is drawn twice, shadow first at ShadowOffset, so the white text
				// lands on top.
				vxGraphics.SpriteBatch.DrawString(Font, Text, Position + ShadowOffset, ShadowColour * ShadowTransparency * mAlpha, Rotation, Origin, Scale * topScale, SpriteEffects.None, 0f);

				vxGraphics.SpriteBatch.DrawString(Font, Text, Position, Color.White * mAlpha, Rotation, Origin, Scale * topScale, SpriteEffects.None, 0f);

				// The subline sits one of its own line heights (SubOrigin.Y * 2) below the
				// headline centre, scaled by ScaleAvg.
				vxGraphics.SpriteBatch.DrawString(SubFont, Subtext, Position + new Vector2(0, (SubOrigin.Y * 2 * vxLayout.ScaleAvg)) + ShadowOffset, ShadowColour * ShadowTransparency * mAlpha, Rotation, SubOrigin, Scale, SpriteEffects.None, 0f);
				vxGraphics.SpriteBatch.DrawString(SubFont, Subtext, Position + new Vector2(0, (SubOrigin.Y * 2 * vxLayout.ScaleAvg)), Color.White * mAlpha, Rotation, SubOrigin, Scale, SpriteEffects.None, 0f);
			}
		}
	}
}
