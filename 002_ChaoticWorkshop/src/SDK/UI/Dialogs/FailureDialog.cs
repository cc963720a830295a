/*
 * Shows a "Try Again!" screen after a failed attempt. LoadContent centres a panel sized by
 * vxLayout from a 768x525 base and adds four controls: a close button that cancels the screen, a
 * title naming the item type from the level's ItemRegister, the static Texture, and a subtitle
 * overlapping the image's lower edge. It then plays the failure sound. Update fades the controls
 * with TransitionAlpha and cancels the screen after 150000 updates. Draw paints the bordered,
 * shadowed panel in its own sprite batch and draws the GUI manager after the batch ends, so the
 * controls sit on top.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;

using ChaoticWorkshop.SDK.UI;

using VerticesEngine.Graphics;
using VerticesEngine.Audio;
using ChaoticWorkshop.SDK.Audio;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
	public class FailureDialog : vxMenuBaseScreen
	{


		/// <summary>
		/// Casts on every access, so it throws InvalidCastException if the current scene is not a
		/// ChaoticBaseLevelScene.
		/// </summary>
		public ChaoticBaseLevelScene CurrentLevel { get { return ((ChaoticBaseLevelScene)Engine.CurrentScene); } }
		private Color textColor = Color.Black;
		/// <summary>
		/// Must be a key of CurrentLevel.ItemRegister by the time LoadContent runs, because the
		/// title is built from that entry's Name.
		/// </summary>
		private string ItemType;

		public static Texture2D Texture;

		private vxGUIManager UIManager;

		private Rectangle backgroundBounds;
		private Viewport viewport;
		public FailureDialog(string ItemType) : base("Try Again!")
		{

			this.ItemType = ItemType;
			TransitionOnTime = TimeSpan.FromSeconds(0.2);
			TransitionOffTime = TimeSpan.FromSeconds(0.2);


		}


		public override void LoadContent()
		{
			base.LoadContent();


			UIManager = new vxGUIManager(Engine);
			SpriteFont titleFont = vxGUITheme.Fonts.FontSmall;
			viewport = vxGraphics.GraphicsDevice.Viewport;


			int backgroundWidth = vxLayout.GetScaledSize(768);

			int backgroundHeight = vxLayout.GetScaledSize(525);
			// Centring by (viewport - panel) / 2, e.g. a 1280-wide viewport and a 768-wide panel
			// give X = 256.
			backgroundBounds = new Rectangle(
			(viewport.Bounds.Width - backgroundWidth) / 2,
			(viewport.Bounds.Height - backgroundHeight) / 2,
			backgroundWidth,
			backgroundHeight);




			// Placed on the panel's top edge, straddling its right edge by half the scaled button
			// width.
			var closeButton = new vxButtonImageControl(Engine
														, new Vector2
														(
														backgroundBounds.Right - vxLayout.GetScaledSize(72) / 2,
														backgroundBounds.Top),
														new Rectangle(360, 360, 72, 72),
														new Rectangle(360, 432, 72, 72),
														true)
			{
				DrawHoverBackground = false,
				Width = vxLayout.GetScaledSize(72),
				Height = vxLayout.GetScaledSize(72)
			};
			closeButton.Clicked += delegate
			{
				// Only closes this screen, unlike the chapter dialog, whose button changes level.
				OnCancel(PlayerIndex.One);
			};
			UIManager.Add(closeButton);

			// For an entry named Gear this reads "No Gears Here!!!".
			string label = "No " + CurrentLevel.ItemRegister[ItemType].Name + "s Here!!!";


			//Title Label
			var titleLabel = new vxLabel(Engine, label, new Vector2(backgroundBounds.X + backgroundBounds.Width / 2 - titleFont.MeasureString(label).X / 2, backgroundBounds.Top + vxLayout.GetScaledSize(48))) { IsShadowVisible = true };

			titleLabel.ShadowTransparency = 0.25f;
			titleLabel.Scale = vxLayout.ScaleAvg;
			titleLabel.Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black), new vxColourTheme(Color.Black));
			UIManager.Add(titleLabel);


			// Sized at 1.25 × ScaleAvg × the texture size and centred on the panel centre, e.g. a
			// 200x100 texture at ScaleAvg 1 becomes 250x125, offset (125, 62) from the centre.
			var og = new vxImage(Engine, Texture, new Rectangle(backgroundBounds.Center - (Texture.Bounds.Size.ToVector2() * vxLayout.ScaleAvg * 1.25f / 2).ToPoint(), (Texture.Bounds.Size.ToVector2() * vxLayout.ScaleAvg * 1.25f).ToPoint())
			) { IsShadowVisible = true }

			;

			UIManager.Add(og);



			string subText = "Try Again!";
			// Placed 24 scaled px above the image's bottom, so the text overlaps its lower edge.
			var subLabel = new vxLabel(Engine, subText, new Vector2(backgroundBounds.X + backgroundBounds.Width / 2 - titleFont.MeasureString(subText).X / 2, og.Bounds.Bottom-vxLayout.GetScaledSize(24))) { IsShadowVisible = true };


			subLabel.ShadowTransparency = 0.25f;

			subLabel.Scale = vxLayout.ScaleAvg;
			subLabel.Theme = new vxGUIControlTheme(new vxColourTheme(Color.Black), new vxColourTheme(Color.Black));
			UIManager.Add(subLabel);

			vxAudioManager.PlaySound(this, GeneralSoundEffects.LevelFailure, 1f, 0, true);

		}


		public override void Update()
		{
			UIManager.Alpha = TransitionAlpha;
			UIManager.Update();
			base.Update();

			count++;

			// At 60 updates per second this auto-close comes after about 41.7 minutes.
			if (count == 150000)
				base.OnCancel(PlayerIndex.One);

		}

		int count;
		public override void Draw()
		{
			base.Draw();


			vxGraphics.SpriteBatch.Begin("UI.FailureDialog");


			int border = 2;

			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
		new Rectangle(
			backgroundBounds.X - border, backgroundBounds.Y - border,
			backgroundBounds.Width + 2 * border, backgroundBounds.Height + 2 * border),
		ChaoticUI.UITextureLocs.DialogBckgrndLocation,
		Color.Black * TransitionAlpha);



			// Shadow offset 10 px down-right, drawn before the white panel that covers most of it.
			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
		new Rectangle(
			backgroundBounds.X + 10, backgroundBounds.Y + 10, backgroundBounds.Width, backgroundBounds.Height),
		ChaoticUI.UITextureLocs.DialogBckgrndLocation,
		Color.Black*0.75f * TransitionAlpha);


		vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet,
		backgroundBounds,
			ChaoticUI.UITextureLocs.DialogBckgrndLocation,
		Color.White * TransitionAlpha);




			vxGraphics.SpriteBatch.End();

			UIManager.Draw();
		}

	}
}
