/*
 * Builds an OK-only level-editor dialog that shows a game mode's win-criteria text and a preview
 * picture over a blue-tinted crumpled-paper backdrop. Subclasses supply their own text and image
 * by overriding the two virtual properties, which LoadContent reads while laying out controls from
 * mainBounds and runningHeight.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
	public class ChaoticGameModeCriteriaDialog : LevelEditorBaseDialog
	{
		public ChaoticGameModeCriteriaDialog(string title) : base(title, vxEnumButtonTypes.OK)
		{
		}

		protected virtual string CriteriaDescription => "Enter a Criteria Descirption here that explainds \nhow your win conditions work here";

		protected virtual Texture2D PreviewTexture => vxInternalAssets.Textures.DefaultDiffuse;

		public override void LoadContent()
		{
			base.LoadContent();
			var paper = new vxImage(Engine, ChaoticUI.Textures.CrumpledPaper, mainBounds.GetBorder(2));
			paper.Theme.Background = new vxColourTheme(ChaoticUI.Colors.BlueprintBlue);
			InternalGUIManager.Add(paper);

			AddWhiteLabel("Description", CriteriaDescription, new Vector2(mainBounds.Left, runningHeight), mainBounds.Width, true, null, true);
			AddWhiteLabel("Image", "", new Vector2(mainBounds.Left, runningHeight), mainBounds.Width, false, vxGUITheme.Fonts.Font, true);
			// A level without a preview image takes its start image as the preview.
			if (CurrentLevel.PreviewImage == null) CurrentLevel.PreviewImage = CurrentLevel.LevelStartImage;
			// Height keeps the texture's aspect ratio at half the dialog width, with integer math,
			// e.g. a 256x128 texture in a 600-wide dialog gives 128*600/2/256 = 150.
			var picture = new vxImage(Engine, PreviewTexture, new Vector2(mainBounds.X + ArtProvider.Padding.X / 2, runningHeight + tinyFont.LineSpacing * 1.5f), (int)(mainBounds.Width / 2 - ArtProvider.Padding.X), PreviewTexture.Height * mainBounds.Width / 2 / PreviewTexture.Width)
			{
				IsShadowVisible = true,
				ShadowOffset = new Vector2(5),
				DoBorder = true,
			};
			InternalGUIManager.Add(picture);
			// Vertical divider at the horizontal centre, starting at runningHeight with length
			// mainBounds.Bottom minus runningHeight.
			AddLine(LineDir.Verticle, mainBounds.Center.X, runningHeight, mainBounds.Bottom - runningHeight);
		}
	}
}
