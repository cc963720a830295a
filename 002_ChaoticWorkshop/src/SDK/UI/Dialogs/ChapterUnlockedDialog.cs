/*
 * Celebrates a newly opened chapter. LoadContent centres a 512x350 panel on the viewport, adds one
 * close button, plays two sounds and builds 50 bolt particles at the screen centre. Update fades
 * the GUI controls with the screen transition and counts updates, cancelling the screen after
 * 150000 of them. Draw paints the shadowed panel, the static Texture, two counter-rotating
 * BckgrndSnShne copies, the bolts (one more released every third frame) and two wood panels that
 * shrink in from scale 4. All animation advances once per Draw call, so its speed follows the
 * frame rate. Both static textures must be assigned before the first Draw, which reads their
 * sizes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;

using ChaoticWorkshop.SDK.Audio;
using ChaoticWorkshop.SDK.UI;


namespace ChaoticWorkshop.SDK.UI.Dialogs
{
	/// <summary>
	/// A bolt sprite flying outward in a straight line: each Draw call moves it 12 units along its
	/// direction and adds 0.167 rad of spin. Particles are never removed or reset, so they keep
	/// moving past the viewport edges.
	/// </summary>
	public class BoltParticle
	{
		float scale = 1.5f;
		BoltScoreType boltType;
		Vector2 dir;
		Vector2 position;

		/// <summary>
		/// Shared by every instance: each construction adds 1 radian, so successive particles leave
		/// at 1, 2, 3 … rad and fan out around the start point.
		/// </summary>
		static float randomRot;
		float spin;

		//Spawn them at a loop increasing
		static int boltTypeInt;
		/// <summary>
		/// The stored type comes from the shared counter, which is incremented and then wrapped by
		/// mod 3. From a fresh start this gives 1, 2, 0, 1 … across all particles ever created, not
		/// only within one dialog.
		/// </summary>
		public BoltParticle(BoltScoreType boltType, Vector2 startPoint)
		{
			boltTypeInt++;
			boltTypeInt %= 3;
			this.boltType = (BoltScoreType)boltTypeInt;
			randomRot += 1f;
			position = startPoint;

			// Cos and sin of one angle give a unit vector, so the distance moved per frame is
			// exactly the 12 multiplier in Draw.
			dir = new Vector2((float)Math.Cos(randomRot), (float)Math.Sin(randomRot));
		}

		public void Draw()
		{
			position += dir * 12f;

			spin += 0.167f;
			ChaoticUI.DrawBolt(position, boltType, spin, scale, SpriteEffects.None);
		}
	}
	public class ChapterUnlockedDialog : vxMenuBaseScreen
	{

		/// <summary>
		/// Casts on every access, so it throws InvalidCastException if the engine's current scene
		/// is not a ChaoticBaseLevelScene.
		/// </summary>
		public ChaoticBaseLevelScene CurrentLevel { get { return ((ChaoticBaseLevelScene)Engine.CurrentScene); } }
		private Color textColor = Color.Black;
		private bool DoNextLevel = true;

		public static Texture2D Texture;

		public static Texture2D BckgrndSnShne;

		private vxGUIManager UIManager;

		private Rectangle backgroundBounds;
		private Viewport viewport;

		private int NewChapterNumber;

		const int boltCount = 50;
		List<BoltParticle> boltParticles = new List<BoltParticle>();
		float offset = 100;
		/// <summary>
		/// Defaults DoNext to true, so the close button loads the next level.
		/// </summary>
		public ChapterUnlockedDialog(string Title, int NewChapterNumber) : this(Title, NewChapterNumber, true) { }


		public ChapterUnlockedDialog(string Title, int NewChapterNumber, bool DoNext) : base(Title)
		{

			this.DoNextLevel = DoNext;

			this.NewChapterNumber = NewChapterNumber;

			TransitionOnTime = TimeSpan.FromSeconds(0.2);
			TransitionOffTime = TimeSpan.FromSeconds(0.2);


		}


		public override void LoadContent()
		{
			base.LoadContent();


			UIManager = new vxGUIManager(Engine);
			// Captured once, so the panel and bolt origin keep the size the viewport had at load.
			viewport = vxGraphics.GraphicsDevice.Viewport;



			int backgroundWidth = 512;
			int backgroundHeight = 350;
			// Centred on the viewport, e.g. 1280x720 gives X = 640 - 256 = 384 and Y = 360 - 175 =
			// 185.
			backgroundBounds = new Rectangle(
			viewport.Bounds.Width / 2 - backgroundWidth / 2,
			viewport.Bounds.Height / 2 - backgroundHeight / 2,
			backgroundWidth,
			backgroundHeight);


			int closeSize = 72;
			// Centred on the panel's right edge (x = Right - 36) and halfway down it, using two
			// 72x72 regions of the sprite sheet.
			var closeButton = new vxButtonImageControl(Engine
														, new Vector2
														(
														backgroundBounds.Right - closeSize / 2,
														backgroundBounds.Top + backgroundBounds.Height / 2 - closeSize / 2),
														new Rectangle(504, 360, 72, 72),
														new Rectangle(504, 432, 72, 72),
														true)
			{
				DrawHoverBackground = false,
				Width = closeSize,
				Height = closeSize
			};
			// Switches the level but does not cancel this screen itself.
			closeButton.Clicked += delegate
			{
				if (DoNextLevel)
					CurrentLevel.LoadNextLevel();
				else
					CurrentLevel.ReloadCurrentLevel();

			};
			UIManager.Add(closeButton);

			vxAudioManager.PlaySound(this, GeneralSoundEffects.ChapterUnlock, 0.75f, 0, true);
			vxAudioManager.PlaySound(this, GeneralSoundEffects.LevelSuccess, 0.75f, 0, true);


			var rand = new Random();

			Vector2 startPoint = new Vector2(viewport.Width / 2, viewport.Height / 2);
			// rand.Next(1, 3) yields only 1 or 2 because the upper bound is exclusive. All 50
			// particles start at the viewport centre and differ only in their direction.
			for (int a = 0; a < boltCount; a++)
			{
				boltParticles.Add(new BoltParticle((BoltScoreType)rand.Next(1, 3), startPoint));

			}


		}

		int count;
		int updateCount;
		int k;
		/// <summary>
		/// Number of particles drawn so far; it starts at 1 and grows in Draw.
		/// </summary>
		int blt = 1;
		public override void Update()
		{
			// Alpha is set before Update so the controls fade in step with the screen transition.
			UIManager.Alpha = TransitionAlpha;
			UIManager.Update();
			base.Update();

			count++;

			// At 60 updates per second, 150000 updates is 2500 s, about 41.7 minutes.
			if (count == 150000)
				base.OnCancel(PlayerIndex.One);

		}

		float rot;
		float rot2;
		public override void Draw()
		{
			// Drawing order sets layering: the panel layers come first, then the images, bolts and
			// wood panels, and the GUI controls last, after the batch ends.
			base.Draw();


			vxGraphics.SpriteBatch.Begin("UI.ChapterUnlock");


			int border = 2;

			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
		new Rectangle(
			backgroundBounds.X - border, backgroundBounds.Y - border,
			backgroundBounds.Width + 2 * border, backgroundBounds.Height + 2 * border),
		ChaoticUI.UITextureLocs.DialogBckgrndLocation,
		Color.Black * TransitionAlpha);



			// Drop shadow offset 10 px down-right at 75% black, drawn before the panel so the
			// panel covers all but its lower-right strip.
			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
		new Rectangle(
			backgroundBounds.X + 10, backgroundBounds.Y + 10, backgroundBounds.Width, backgroundBounds.Height),
		ChaoticUI.UITextureLocs.DialogBckgrndLocation,
		Color.Black*0.75f * TransitionAlpha);


			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
			backgroundBounds,
			ChaoticUI.UITextureLocs.DialogBckgrndLocation,
			Color.White * TransitionAlpha);






			// Texture centred in the panel, e.g. a 200x100 texture in a panel at (384,185) lands
			// at (568,310).
			var targetRect = new Rectangle(backgroundBounds.X + backgroundBounds.Width / 2 - Texture.Width / 2, backgroundBounds.Y + backgroundBounds.Height / 2 - Texture.Height / 2, Texture.Width, Texture.Height);

			offset = vxMathHelper.Smooth(offset, -20, 10);

			// Shadow is drawn 5 px down-right at half opacity, then the location is restored for
			// the real image.
			targetRect.Location += new Point(5);
			vxGraphics.SpriteBatch.Draw(Texture, targetRect, Color.Black * TransitionAlpha * 0.5f);


			targetRect.Location -= new Point(5);
			vxGraphics.SpriteBatch.Draw(Texture, targetRect, Color.White * TransitionAlpha);

			Rectangle targetRect2 = new Rectangle(backgroundBounds.X + backgroundBounds.Width / 2, backgroundBounds.Y + backgroundBounds.Height / 2, BckgrndSnShne.Width	, BckgrndSnShne.Height);
			// Opposite signs make the two copies counter-rotate, about 1.0 and 1.2 rad per second
			// at 60 frames per second.
			rot += 0.0167f;
			rot2 -= 0.02f;
			// The destination is the panel centre and the origin is the texture centre, so the
			// shine rotates in place about the panel centre.
			vxGraphics.SpriteBatch.Draw(BckgrndSnShne, targetRect2, null, Color.White*TransitionAlpha * 0.5f, rot, new Vector2(targetRect2.Width / 2, targetRect2.Height / 2), SpriteEffects.None, 1);
			vxGraphics.SpriteBatch.Draw(BckgrndSnShne, targetRect2, null, Color.Yellow*TransitionAlpha, rot2, new Vector2(targetRect2.Width / 2, targetRect2.Height / 2), SpriteEffects.None, 1);


			string ChapterText = NewChapterNumber.ToString();

			Vector2 startPoint = new Vector2(viewport.Width / 2, viewport.Height / 2);

			k++;
			// blt starts at 1 and needs 49 increments, one every third frame, so all 50 bolts are
			// in flight after about 147 frames.
			if (k % 3 == 0)
				blt = Math.Min(boltParticles.Count, blt+1);

			for (int a = 0; a < blt; a++)
			{
				boltParticles[a].Draw();

			}



			// Starting at 4, steps of 0.25 reach 1 after 12 frames. Quarters are exact in binary,
			// so the 1.25 check below matches exactly once.
			if (scaleInFactor > 1)
				scaleInFactor -= 0.25f;
			if (scaleInFactor == 1.25f)
			{
				float rando = vxRandom.GetRandomValue(1, 10);

				var sound = GeneralSoundEffects.OnCreation1;
				// The modulo 3 test runs first. A value of 3, 6 or 9 picks OnCreation3, 4 or 8
				// picks OnCreation2, and any other value keeps OnCreation1.
				if (rando % 3 == 0)
					sound = GeneralSoundEffects.OnCreation3;
				else if (rando % 4 == 0)
					sound = GeneralSoundEffects.OnCreation2;

				vxAudioManager.PlaySound(this, sound, 1f, 0, true);
			}

			DrawWoodPanel("Unlocked!", startPoint + new Vector2(-32, 32), 0.125f, scaleInFactor);

			DrawWoodPanel("Chapter " + ChapterText, startPoint - new Vector2(0 , 96), -0.2f, scaleInFactor);



			vxGraphics.SpriteBatch.End();

			UIManager.Draw();
		}


		/// <summary>
		/// Draws a rotated plank with its text, pivoting on the region's centre. Opacity is max(0,
		/// 4 - scale): invisible at scale 4 and fully opaque at scale 3, so the panel fades in
		/// while it shrinks.
		/// </summary>
		void DrawWoodPanel(string text, Vector2 position, float rotation = 0, float scale = 1)
		{

			var bounds = new Rectangle(0, 899, 462, 125);  //Bounds

			float offset = Math.Max(0, 4 - scale);
			// Plank shadow is offset 8 px at 75% black. The text shadow below is offset 5 px.
			SpriteBatch.Draw(vxGUITheme.SpriteSheet,
				position + new Vector2(8),
				bounds,
				Color.Black * 0.75f * offset,
				rotation, bounds.Size.ToVector2() / 2, vxLayout.Scale * scale, SpriteEffects.None, 1);

			SpriteBatch.Draw(vxGUITheme.SpriteSheet,
				position,
				bounds,
				Color.Orange * offset,
				rotation, bounds.Size.ToVector2() / 2, vxLayout.Scale * scale, SpriteEffects.None, 1);


			SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, text, position + new Vector2(5), Color.Black*0.75f * offset, scale, vxHorizontalJustification.Center, vxVerticalJustification.Center, rotation);
			SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, text, position, Color.White * offset, scale, vxHorizontalJustification.Center, vxVerticalJustification.Center, rotation);

		}

		float scaleInFactor = 4;
		float unlockScale = 4;
		float chptrScale = 4;
		Rectangle nailsOverlayLoc = new Rectangle(462, 899, 462, 125);
	}
}
