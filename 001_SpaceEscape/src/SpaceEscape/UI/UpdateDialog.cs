/*
 * Shows a dialog of per-version change notes in a scroll panel. UpdateDialog.LoadContent builds
 * the panel from the GUI bounds and adds one UpdateDialogItem per version, newest first. Each item
 * joins its note lines into one string when constructed. On each draw, it wraps that string to its
 * own width and draws the title and notes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;

namespace SpaceEscape.UI
{
    public class UpdateDialog : vxDialogBase
    {
        /// <summary>
        /// A direct cast, so a current scene of another non-null type throws InvalidCastException.
        /// </summary>
        public LevelScreenBaseClass CurrentLevel => (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;

        
        Vector4 Margin = new Vector4(0, 0, 0,0);
        public vxScrollPanel ScrollPanel;
        public UpdateDialog() : base("Pew Zoom Boom Updated!")
		{
			IsCustomButtonPosition = true;
		}
		public override void LoadContent()
		{
			base.LoadContent();


			// The panel starts one OK-button height down and is 1.5 button heights shorter in
			// integer math: GUI height 600 with button 40 gives 600 - 60 = 540.
			ScrollPanel = new vxScrollPanel(new Vector2(ArtProvider.GUIBounds.X, ArtProvider.GUIBounds.Y + OKButton.Bounds.Height), ArtProvider.GUIBounds.Width, ArtProvider.GUIBounds.Height - OKButton.Bounds.Height * 3/2);

			InternalGUIManager.Add(ScrollPanel);

			// Object initializers run after the constructor, so these heights replace the 256 the
			// item sets itself.
			ScrollPanel.AddItem(new UpdateDialogItem("V 1.0.3", "- You can now Share on Mobile Platforms.", "- Added Countdown if ship goes below 0 meters.", "- Added more alerts for clarity of new enemies.", "- Improved timer.", "- Improved Interstitial Ads performance on some models.", "- Misc Bug fixes.") { Height = GetScaledSize(400), TxtColour = Color.DeepPink * 1.125f});
			ScrollPanel.AddItem(new UpdateDialogItem("V 1.0.2", 
				
				"- Added Tutorials", "- Added Scroll Panel Touch Scrolling.", "- Fixed bug where ship would respond when GUI was being used.") { Height = GetScaledSize(256)});
			ScrollPanel.AddItem(new UpdateDialogItem("V 1.0.1", "- Fixed memory leak with entity ID's that cause lagging at higher altitudes", "- Added iOS Version") { Height = GetScaledSize(200) });
			ScrollPanel.AddItem(new UpdateDialogItem("V 1.0.0", "- Initial Android Release") { Height = GetScaledSize(128) });
		}
    }
    public class UpdateDialogItem : vxScrollPanelItem
	{
		public Color TxtColour = Color.White;
		string Title;
		string Description;
		int lineCount = 2;
		public UpdateDialogItem(string Title, params string[] Descriptions) : base(Title)
		{
			this.Title = Title;
			foreach (var str in Descriptions)
			{
				lineCount++;
				// Each note gets a blank line after it. The first += onto the null field acts as
				// concatenation with an empty string.
				Description += $"{str}\n\n";
			}
			Height = GetScaledSize(256);

			Padding = new Vector2(10) * GetScalerAvg;
		}
		public override void Draw()
		{
			Font = vxGUITheme.Fonts.Size16;
			Theme.SetState(this);
			SpriteBatch.Draw(DefaultTexture, Bounds, Color.Black);
			SpriteBatch.Draw(DefaultTexture, Bounds.GetBorder(-1), Theme.Background.NormalColour);
			// The black copy, offset 4 scaled pixels, is a drop shadow. Multiplying scale by
			// TransitionAlpha grows the text in with the dialog's transition.
			vxGraphics.SpriteBatch.DrawString(Font, Title, Position + Padding + new Vector2(4) * vxLayout.Scale, Color.Black * 0.75f, 0, Vector2.Zero, GetScalerAvg * TransitionAlpha, SpriteEffects.None, 1);
			vxGraphics.SpriteBatch.DrawString(Font, Title, Position + Padding, Color.DarkOrange, 0, Vector2.Zero, GetScalerAvg * TransitionAlpha, SpriteEffects.None, 1);

			var textOffset = new Point((int)(Padding.X * 2), (int)(Padding.Y + Font.LineSpacing * vxLayout.ScaleAvg));
			var txtSrcBounds = new Rectangle(textOffset.X, textOffset.Y, Bounds.Width - GetScaledSize(20), Bounds.Bottom - textOffset.Y);

			// The width is divided by the scaler because DrawString scales glyphs afterwards, so
			// wrapping works in unscaled font units.
			Description = vxExtensions.WrapString(VerticesEngine.UI.Themes.vxGUITheme.Fonts.Size12, Description, (int)(txtSrcBounds.Width / GetScalerAvg), 1);
			vxGraphics.SpriteBatch.DrawString(VerticesEngine.UI.Themes.vxGUITheme.Fonts.Size12, Description, Position + textOffset.ToVector2(), TxtColour * 0.75f, 0, Vector2.Zero, GetScalerAvg * TransitionAlpha, SpriteEffects.None, 1);

		}

	}

}
