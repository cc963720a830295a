/*
 * Builds the tutorial and reference UI: a message-box art provider that sizes and paints message
 * boxes, scroll-panel dialogs that list enemies and power-ups as icon-and-text rows, and a
 * slideshow screen that pages through tutorial slides. EnemiesDialog and PowerUpsDialog derive
 * from ScrollPanelDialog, whose LoadContent creates the scroll panel that they fill after calling
 * base.LoadContent. Each TutorialDialogItem looks up its localized title and description once, in
 * its constructor, and wraps the description when it is drawn. Slides are changed by removing the
 * current scene and adding a new TutorialBaseScreen for the neighbouring index, which then loads
 * its own text and image.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.MessageBoxs;
using VerticesEngine.UI.Themes;
using XNAColor = Microsoft.Xna.Framework.Color;
using XNAPoint = Microsoft.Xna.Framework.Point;
using XNARect = Microsoft.Xna.Framework.Rectangle;
using XNAVector2 = Microsoft.Xna.Framework.Vector2;
using VerticesEngine.Input;

namespace SpaceEscape.UI
{
	public class MsgBoxArtProvider : vxMessageBoxArtProvider
	{
		/// <summary>
		/// Padding values are computed once here from the layout scale at construction time, and
		/// Draw reuses them for every message box this provider paints.
		/// </summary>
		public MsgBoxArtProvider()
		{
			Theme = new vxGUIControlTheme(new vxColourTheme(XNAColor.White, XNAColor.Orange), new vxColourTheme(XNAColor.White));

			TitleTextColour = XNAColor.White;

			Padding = new XNAVector2(30f, 30f) * vxLayout.ScaleAvg;
			TitlePadding = new XNAVector2(35f, 10f) * vxLayout.ScaleAvg;
			DoTitleTextShadow = true;
			TitleShadowAlpha = 0.75f;
			TitleShadowPadding = new XNAVector2(4) * vxLayout.Scale;
			// The source rectangle on the GUI sprite sheet used as the title backdrop; Draw paints
			// it horizontally flipped, once as a shadow and once in the title colour.
			TitleSpriteSheetRegion = new XNARect(312, 0, 458, 122);
		}

		/// <summary>
		/// Figure out what layout we have based on the screen resolution.
		/// </summary>
		public override void SetBounds()
		{
			base.SetBounds();

			// We dont need to do much here other than set some defaults!
			DefaultWidth = vxLayout.GetScaledSize(200);
			// DefaultHeight is an unscaled 10. The next line writes to the shared button art
			// provider, so the unscaled width of 200 applies to every button that uses it, not
			// just message-box buttons.
			DefaultHeight = 10;
			vxGUITheme.ArtProviderForButtons.DefaultWidth = 200;
		}

		/// <summary>
		/// Draw an itens on the screen that we want to dislpay.
		/// </summary>
		public override void Draw(object guiItem)
		{
			var messageBox = (vxMessageBox)guiItem;

			var AdjMessageText = messageBox.Message;

			// Wraps only when the unscaled message is wider than half the screen, e.g. a 700-pixel
			// line on a 1080-wide screen is wrapped at 540.
			if (Font.MeasureString(AdjMessageText).X > vxScreen.Width / 2)
			{
				AdjMessageText = Font.WrapString(AdjMessageText, vxScreen.Width / 2);
			}

			TitleTextSize = GetTextSize(messageBox.Title) * vxLayout.ScaleAvg;

			// A count of default button widths, not a pixel size: 3 for OKCancel and 2 for any
			// other button type.
			var ButtonWidth = (messageBox.ButtonTypes == vxEnumButtonTypes.OKCancel) ? 3 : 2;

			int MinWidth = Math.Max(vxGUITheme.ArtProviderForButtons.DefaultWidth * ButtonWidth, (int)TextSize.X + (int)Padding.X * 2);

			// Figure our Message Bounds
			TextSize = Font.MeasureString(AdjMessageText) * vxLayout.ScaleAvg;
			// Centres the scaled text in the viewport, e.g. a 1920x1080 viewport and 400x100 text
			// give (760, 490). The form and title bounds below are built around this position.
			TextPosition = (Viewport.Bounds.Size.ToVector2() - TextSize) / 2f;

			// Buttons Position!
			var ButtonHeightOffset = (messageBox.ButtonTypes == vxEnumButtonTypes.None) ? 0 : 1;

			// Figure our Form Bounds
			FormBounds = new XNARect((int)(TextPosition.X - Padding.X),
									 (int)(TextPosition.Y - Padding.Y),
									 (int)(TextSize.X + 2f * Padding.X),
									 (int)(TextSize.Y + 2f * Padding.Y + ButtonBuffer + ButtonHeightOffset * messageBox.OKButton.Height + Padding.Y));

			// The title bar sits above the form. Its top is the form top minus the title height
			// minus 4 TitlePadding.Y, and its height is the title height plus 2 TitlePadding.Y, so
			// a gap of 2 TitlePadding.Y is left between its bottom and the form.
			TitleBounds = new XNARect(FormBounds.X,
									  (int)(FormBounds.Top - TitleTextSize.Y - 4f * TitlePadding.Y),
									  FormBounds.Width,
									  (int)(TitleTextSize.Y + 2f * TitlePadding.Y));

			// Title text is inset from the title bar's top-left corner by TitlePadding.
			TitlePosition = TitleBounds.Location.ToVector2() + TitlePadding;


			int Size10 = vxLayout.GetScaledSize(10);
			var textureRect = new XNARect(FormBounds.X + Size10, FormBounds.Y + Size10,
										  FormBounds.Width, FormBounds.Height);
			// titleRect is the title bar shifted down and right by half of a scaled 10. It is used
			// only for the translucent black shadow under the title art.
			var titleRect = new XNARect(TitleBounds.X + Size10 / 2, TitleBounds.Y + Size10 / 2,
										  TitleBounds.Width, TitleBounds.Height);

			// Marks the buttons as placed by this method, which sets their positions and heights
			// each frame below.
			messageBox.IsCustomButtonPosition = true;

			// Cancel is right-aligned to the form's right edge, inset by a scaled 10, with its top
			// on the form's bottom edge. OK is placed to the left of Cancel's bounds with a
			// further scaled 50 gap.
			messageBox.CancelButton.Position = new XNAVector2(FormBounds.Right - messageBox.CancelButton.Width, FormBounds.Bottom) - XNAVector2.UnitX * 10 * vxLayout.ScaleAvg;
			messageBox.CancelButton.Height = vxLayout.GetScaledSize(56);
			messageBox.OKButton.Position = new XNAVector2(messageBox.CancelButton.Bounds.Left - messageBox.OKButton.Width, FormBounds.Bottom) - XNAVector2.UnitX * 50 * vxLayout.ScaleAvg;
			messageBox.OKButton.Height = vxLayout.GetScaledSize(56);

			// Draw the Background of the Message Box 
			RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, FormBounds, XNAColor.DeepPink * 1.125f, messageBox.TransitionAlpha, 8);

			// Draw the Message Text of the Message Box 
			TextPosition = FormBounds.Location.ToVector2() + FormBounds.Size.ToVector2() / 2f;

			// Drop shadow: the same text drawn first, in black at 0.75 of the transition alpha,
			// offset by 3 scaled pixels.
			vxGraphics.SpriteBatch.DrawString(Font, AdjMessageText, TextPosition + new XNAVector2(3) * vxLayout.Scale,
				XNAColor.Black * 0.75f * messageBox.TransitionAlpha, 0, Font.MeasureString(AdjMessageText) / 2, vxLayout.ScaleAvg, SpriteEffects.None, 1f);

			vxGraphics.SpriteBatch.DrawString(Font, AdjMessageText, FormBounds.Location.ToVector2() + FormBounds.Size.ToVector2() / 2f,
				XNAColor.White * Alpha * messageBox.TransitionAlpha, 0, Font.MeasureString(AdjMessageText) / 2, vxLayout.ScaleAvg, SpriteEffects.None, 1f);

			// Draw the Title of the Message Box 
			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, titleRect, TitleSpriteSheetRegion, XNAColor.Black * 0.5f * messageBox.TransitionAlpha, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
			vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, TitleBounds, TitleSpriteSheetRegion, TitleBackgroundColour * TitleAlpha * messageBox.TransitionAlpha, 0, Vector2.Zero, SpriteEffects.FlipHorizontally, 0);
			RenderUtil.DrawThemeBackground(vxGraphics.SpriteBatch, TitleBounds, XNAColor.Orange, messageBox.TransitionAlpha, 8);

			// Forced to true on every draw, so the title shadow is always drawn, whatever the flag
			// was set to elsewhere.
			DoTitleTextShadow = true;
			if (DoTitleTextShadow)
			{
				vxGraphics.SpriteBatch.DrawString(Font, messageBox.Title, TitlePosition + TitleShadowPadding, XNAColor.Black * messageBox.TransitionAlpha * TitleShadowAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
			}

			vxGraphics.SpriteBatch.DrawString(Font, messageBox.Title, TitlePosition, TitleTextColour * TitleAlpha * messageBox.TransitionAlpha, 0, new XNAVector2(0, 0), vxLayout.ScaleAvg, SpriteEffects.None, 1);
		}
	}


	/// <summary>
	/// Lists four hazards; the two missile entries pass a rotation of PiOver4 (45 degrees) so their
	/// icons are drawn tilted.
	/// </summary>
	public class EnemiesDialog : ScrollPanelDialog
	{
		public EnemiesDialog() : base("Enemies", vxEnumButtonTypes.OK)
		{
		}

		public override void LoadContent()
		{
			base.LoadContent();


			ScrollPanel.AddItem(new  TutorialDialogItem("Game/Weapons/HeatSeekerMissile", "Game/Weapons/HeatSeekerMissile/Description", EntitiesKeys.HomingMissile, MathHelper.PiOver4));
			ScrollPanel.AddItem(new  TutorialDialogItem("Game/Weapons/RaptorMissile", "Game/Weapons/RaptorMissile/Description", EntitiesKeys.RaptorMissile, MathHelper.PiOver4));
			ScrollPanel.AddItem(new  TutorialDialogItem("Game/Weapons/ProxMines", "Game/Weapons/ProxMines/Description", EntitiesKeys.Mine));
			ScrollPanel.AddItem(new  TutorialDialogItem("Game/Weapons/UnknownEnemies", "Game/Weapons/UnknownEnemies/Description", EntitiesKeys.QuestionAlert));
		}
	}

	/// <summary>
	/// A single row in a scroll panel: a rotated icon on the left, the title at the top, and the
	/// wrapped description to the right of the icon.
	/// </summary>
	public class TutorialDialogItem : vxScrollPanelItem
	{
		string Title;
		string Description;
		int ImgSize = 64;
		XNARect IconLocation;
		float ImgRotation;

		public TutorialDialogItem(string TitleKey, string DescriptionKey, EntitiesKeys keys, float ImgRotation = 0) :
			base("", XNAVector2.Zero, null, 0)

		{
			Title = vxLocalizer.GetText(TitleKey);
			Description = vxLocalizer.GetText(DescriptionKey);

			IconLocation = SpriteSheets.GetSpriteInfo(keys).Bounds;
			// Overwrites the unscaled 64 field initializer with the layout-scaled size; the row
			// height is likewise a scaled 256.
			ImgSize = GetScaledSize(64);
			Height = GetScaledSize(256);
			this.ImgRotation = ImgRotation;

			Padding = new XNAVector2(10) * GetScalerAvg;
		}

		public override void Draw()
		{
			Font = vxGUITheme.Fonts.Size16;

			SpriteBatch.Draw(DefaultTexture, Bounds, XNAColor.Black);
			SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(-1), XNAColor.DarkGray * 0.25f);

			// IconPos holds the icon's centre, not its corner, because the draw below uses half
			// the icon size as origin; its Y is therefore the vertical middle of the row.
			var IconPos = new XNARect((int)(Position.X + 5 * GetScalerAvg + Padding.X * 1.75f + ImgSize / 2),
									  (int)(Position.Y + Height / 2),
									  ImgSize, ImgSize);

			SpriteBatch.Draw(vxGraphics.MainSpriteSheet, IconPos, IconLocation, XNAColor.White * Alpha, ImgRotation, IconPos.Size.ToVector2() / 2, SpriteEffects.None, 1);
			
			// The text scale is multiplied by TransitionAlpha, so the title grows and shrinks with
			// the transition as well as the layout scale.
			vxGraphics.SpriteBatch.DrawString(Font, Title, Position + Padding, XNAColor.White, 0, Vector2.Zero,
				GetScalerAvg * TransitionAlpha, SpriteEffects.None, 1f);

			// The description starts one padding right of the icon and 1.5 scaled line spacings
			// below the top padding, which leaves room for the title line.
			var DescriptionPos = new XNAPoint((int)(IconPos.Right + Padding.X), (int)(Position.Y + Padding.Y + Font.LineSpacing * vxLayout.Scale.Y * 1.5f));
			var DescriptionBounds = new XNARect(DescriptionPos.X, DescriptionPos.Y,
												Bounds.Right - DescriptionPos.X,
												Bounds.Bottom - DescriptionPos.Y);

			// The wrap width is divided by GetScalerAvg because the text is drawn scaled by that
			// factor. The result is stored back into the Description field on every draw.
			Description = vxGUITheme.Fonts.Size12.WrapString(Description, (int)(DescriptionBounds.Width / GetScalerAvg));

			vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Size12, Description, DescriptionPos.ToVector2(), XNAColor.White * 0.75f, 0, Vector2.Zero,
			GetScalerAvg * TransitionAlpha, SpriteEffects.None, 1);
		}
	}


	/// <summary>
	/// Base for dialogs that show a single scroll panel. Subclasses must call base.LoadContent
	/// before AddItem, because ScrollPanel is only created there.
	/// </summary>
	public class ScrollPanelDialog : vxDialogBase
	{
		public vxScrollPanel ScrollPanel;

		/// <summary>
		/// An explicit cast, so reading it throws InvalidCastException when the current scene is
		/// not a LevelScreenBaseClass.
		/// </summary>
		public LevelScreenBaseClass CurrentLevel => (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;
		Microsoft.Xna.Framework.Vector4 Margin = new Microsoft.Xna.Framework.Vector4(0);
		public ScrollPanelDialog(string titleKey, vxEnumButtonTypes buttonTypes = vxEnumButtonTypes.OK) : base(vxLocalizer.GetText(titleKey), buttonTypes)
		{
			IsCustomButtonPosition = true;
		}

		public override void LoadContent()
		{
			base.LoadContent();

			// The panel starts one OK-button height below the top of GUIBounds, and its height is
			// GUIBounds height minus 1.5 button heights. For example, a height of 800 with a
			// 60-pixel button gives a top offset of 60 and a panel height of 710.
			ScrollPanel = new vxScrollPanel(
				new Vector2(ArtProvider.GUIBounds.X, ArtProvider.GUIBounds.Y + OKButton.Bounds.Height), ArtProvider.GUIBounds.Width, ArtProvider.GUIBounds.Height - OKButton.Bounds.Height * 3 / 2);
			InternalGUIManager.Add(ScrollPanel);
		}
	}

	public class PowerUpsDialog : ScrollPanelDialog
	{
		public PowerUpsDialog() : base("PowerUps", vxEnumButtonTypes.OK)
		{
		}

		public override void LoadContent()
		{
			base.LoadContent();

			ScrollPanel.AddItem(new TutorialDialogItem("Game/Items/Shields/Title", "Game/Items/Shields/Description", EntitiesKeys.PickupShield));
			ScrollPanel.AddItem(new TutorialDialogItem("Game/Items/Repairs/Title", "Game/Items/Repairs/Description", EntitiesKeys.HealthPickup));
			ScrollPanel.AddItem(new TutorialDialogItem("Game/Items/Boost/Title", "Game/Items/Boost/Description", EntitiesKeys.BoostPickup));
			ScrollPanel.AddItem(new TutorialDialogItem("Game/Items/Flares/Title", "Game/Items/Flares/Description", EntitiesKeys.FlaresPickup));
			ScrollPanel.AddItem(new TutorialDialogItem("Game/Items/EMP/Title", "Game/Items/EMP/Description", EntitiesKeys.EMPPickup));
			ScrollPanel.AddItem(new TutorialDialogItem("Game/Items/DefenseMissiles/Title", "Game/Items/DefenseMissiles/Description", EntitiesKeys.SeekerMissilePickup));
		}
	}

	/// <summary>
	/// One tutorial slide: an image, wrapped text, a back button and previous/next arrows. The
	/// arrows switch slides by swapping this scene for a new instance.
	/// </summary>
	public class TutorialBaseScreen : vxDialogBase
	{
		vxGUIManager UIManager;
		public Texture2D texture;
		XNARect txtrBounds;
		SpriteFont Font;

		XNARect BackgroundBounds => ArtProvider.GUIBounds;

		/// <summary>
		/// Five slides, indexed 0 to 4. SlideIndex must stay within this array, or LoadContent
		/// throws IndexOutOfRangeException.
		/// </summary>
		string[] TutorialText = new string[]
		{
			"Welcome to Pew Zoom Boom!\n\nThe goal is to get as High as you can, as fast as you can!\nAnd not get blown up.",

			"Out maneuver to survive!\n\nAvoid the missiles by directing your ship using the cursor at the bottom!",

			"Don't become dust!\n\nHoming Missiles, Mines and other Dangers dot your esacpe out of the atmosphere!",

			"Power ups are here to help you out!\n\nShields, Boosts, EMPs, help you survive the constant unslaught!", "Want to know more?\n\nCheck out the 'How To' Section for more details.\n\nOr click the 'x' above to start now!",
		};

		public string Text = "";

		public int SlideIndex = 1;
		/// <summary>
		/// Both initializers are overwritten: SlideIndex by the constructor, and MaxSlide in
		/// LoadContent by the text array's last index (4).
		/// </summary>
		public int MaxSlide = 16;
		public TutorialBaseScreen(int SlideIndex) : base("Pew Zoom Boom!", vxEnumButtonTypes.None)
		{
			this.SlideIndex = SlideIndex;
			texture = null;
			TransitionOnTime = TimeSpan.FromSeconds(0.2);
			TransitionOffTime = TimeSpan.FromSeconds(0.2);
		}

		/// <summary>
		/// Overridable slide source; MaxSlide and the arrow visibility follow its length.
		/// </summary>
		public virtual string[] GetTutorialText()
		{
			return TutorialText;
		}

		public override void LoadContent()
		{
			base.LoadContent();

			UIManager = new vxGUIManager();

			Font = vxGUITheme.Fonts.Size16;

			Text = GetTutorialText()[SlideIndex];
			MaxSlide = GetTutorialText().Length - 1;

			// Image names are 1-based, so slide 0 loads img1 and slide 4 loads img5.
			texture = vxEngine.Instance.Game.Content.Load<Texture2D>("txtrs/tutorial/img" + (SlideIndex + 1));

			// The wrap width is divided by ScaleAvg because Draw renders the text scaled by
			// ScaleAvg.
			Text = Font.WrapString(Text, (int)(BackgroundBounds.Width / vxLayout.ScaleAvg));

			var BackImgSize = (int)(64 * Math.Max(1, vxLayout.ScaleAvg));

			var back = new vxButtonImageControl(SpriteSheets.GetSpriteInfo(UIKeys.action_back).Bounds, new Vector2(BackgroundBounds.Right, BackgroundBounds.Top - BackImgSize)) { Width = BackImgSize, Height = BackImgSize };
			back.Clicked += OnCancelButtonClicked;
			UIManager.Add(back);

			// Figure out our button Image Size
			BackImgSize = (int)(vxGUITheme.SpriteSheetLoc.ArrowBtnFwd.Width * Math.Max(1, vxLayout.ScaleAvg));

			var arrowImgBoundsW = vxLayout.GetScaledSize(128);
			var arrowImgBoundsH = vxLayout.GetScaledSize(128);

			// The next arrow appears only before the last slide and the previous arrow only after
			// the first, so the slide index cannot step outside the text array.
			if (SlideIndex < MaxSlide)
			{
				var next = new vxButtonImageControl(SpriteSheets.GetSpriteInfo(UIKeys.ArrowRight_Large).Bounds,
					new Vector2(BackgroundBounds.Right, BackgroundBounds.Center.Y - arrowImgBoundsH / 2)) { Width = arrowImgBoundsW, Height = arrowImgBoundsH };

				next.Clicked += NextSlide_Clicked;
				UIManager.Add(next);
			}

			if (SlideIndex > 0)
			{
				var prev = new vxButtonImageControl(SpriteSheets.GetSpriteInfo(UIKeys.ArrowLeft_Large).Bounds,
					new Vector2(BackgroundBounds.Left - arrowImgBoundsW, BackgroundBounds.Center.Y - arrowImgBoundsH / 2)) { Width = arrowImgBoundsW, Height = arrowImgBoundsH };

				prev.Clicked += PrevSlide_Clicked;
				UIManager.Add(prev);
			}

			// A square image area whose side is the smaller of the background width and two-thirds
			// of its height, e.g. 900x600 bounds give 400. It is then adjusted by GetBorder with a
			// scaled -50.
			var LargestW = Math.Min(BackgroundBounds.Width, BackgroundBounds.Height * 2 / 3);
			txtrBounds = new XNARect(BackgroundBounds.Center.X - LargestW / 2, BackgroundBounds.Y,
			LargestW, LargestW).GetBorder(vxLayout.GetScaledSize(-50));
		}

		public virtual void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
		{
			// The replacement is always a plain TutorialBaseScreen, so a subclass that overrides
			// GetTutorialText must also override both slide handlers to keep its own text on later
			// slides.
			vxSceneManager.RemoveScene(this);
			vxSceneManager.AddScene(new TutorialBaseScreen(SlideIndex + 1));
		}

		public virtual void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
		{
			vxSceneManager.RemoveScene(this);
			vxSceneManager.AddScene(new TutorialBaseScreen(SlideIndex - 1));
		}

		public override void Update()
		{
			// The buttons fade together with the screen's transition.
			UIManager.Alpha = TransitionAlpha;
			UIManager.Update();
			base.Update();
		}

		public override void Draw()
		{
			// base.Draw runs before this method's own SpriteBatch Begin/End pair, and the buttons
			// are drawn after End.
			base.Draw();


			vxGraphics.SpriteBatch.Begin();

			// The image is drawn twice: first in black at bounds adjusted by a scaled 4, which
			// shows as a frame, then normally on top.
			vxGraphics.SpriteBatch.Draw(texture, txtrBounds.GetBorder(vxLayout.GetScaledSize(4)), XNAColor.Black * TransitionAlpha);
			vxGraphics.SpriteBatch.Draw(texture, txtrBounds, XNAColor.White * TransitionAlpha);

			var TextPosition = new Vector2(BackgroundBounds.X, txtrBounds.Bottom + vxLayout.GetScaledSize(32));

			// Text shadow: black text offset by twice the layout scale, drawn under the white
			// text.
			vxGraphics.SpriteBatch.DrawString(Font, Text, TextPosition + vxLayout.Scale * 2,
				XNAColor.Black * TransitionAlpha, vxLayout.ScaleAvg, Vector2.Zero);
			vxGraphics.SpriteBatch.DrawString(Font, Text, TextPosition,
				XNAColor.White * TransitionAlpha, vxLayout.ScaleAvg, Vector2.Zero);

			vxGraphics.SpriteBatch.End();

			UIManager.Draw();	
		}
	}

}
