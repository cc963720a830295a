/*
 * Fills the level editor's properties sheet for the current level. LoadContent adds a
 * blueprint-tinted paper image, then title and revision labels across the top. The image,
 * description, size and scoring entries follow, split into two columns by vertical line segments
 * added to Lines. Each label or control takes its position from runningHeight at the moment it is
 * added, so the call order sets the vertical layout. The scoring rows depend on the level's game
 * mode, and neither mode-specific block runs for any other mode.
 */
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

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
	public class LevelPropertiesDialog : LevelEditorBaseDialog
	{



		public LevelPropertiesDialog() : base("Level Properties", vxEnumButtonTypes.None)
		{
			// CurrentLevel is read here, before LoadContent, so a level must already be current
			// when the dialog is constructed.
			Title = CurrentLevel.Title;
		}

		public override void LoadContent()
		{
			base.LoadContent();

			var new1 = new vxImage(Engine,
					ChaoticUI.Textures.CrumpledPaper,
					mainBounds.GetBorder(2)
				);


			// Tints the paper image's background with the blueprint colour. It is added to the
			// internal GUI manager before any label.
			new1.Theme.Background = new vxColourTheme(ChaoticUI.Colors.BlueprintBlue);

			InternalGUIManager.Add(new1);

			AddWhiteLabel("Title", CurrentLevel.Title, new Vector2(mainBounds.Left, mainBounds.Top), (mainBounds.Width), false, vxGUITheme.Fonts.Font, true);



			// Revision sits 100 px in from the right edge on the title row.
			AddWhiteLabel("Rev", CurrentLevel.SandBoxFile.Revision, new Vector2(mainBounds.Right-100, mainBounds.Top ), (mainBounds.Width), true, null, true);



			Vector2 startPoint = new Vector2(mainBounds.Right - 100, mainBounds.Y);
			// Points are added in pairs. This pair runs at x = Right - 100, from the top down to
			// runningHeight after the title row, beside the revision label.
			Lines.Add(startPoint);

			Lines.Add(startPoint + new Vector2(0, runningHeight - mainBounds.Y));



			Vector2 startPoint2 = new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight);
			// Second pair: a line at the horizontal centre from the current runningHeight to the
			// bottom, splitting the image column from the description column.
			Lines.Add(startPoint2);

			Lines.Add(startPoint2 + new Vector2(0, mainBounds.Bottom - startPoint2.Y));




			AddWhiteLabel("Image", "", new Vector2(mainBounds.Left, runningHeight), (mainBounds.Width), false, vxGUITheme.Fonts.Font, true);



				// Falls back to the level's start image when no preview exists, and stores it on
				// the level.
				if (CurrentLevel.PreviewImage == null)
				CurrentLevel.PreviewImage = CurrentLevel.LevelStartImage;

			// Fills the left half minus padding and sits 1.5 line spacings below runningHeight,
			// clearing the "Image" label above it.
			InternalGUIManager.Add(new vxImage(Engine, (CurrentLevel.PreviewImage), new Vector2(mainBounds.X + ArtProvider.Padding.X / 2, this.runningHeight + tinyFont.LineSpacing * 1.5f)
			, (int)(mainBounds.Width / 2 - this.ArtProvider.Padding.X), (int)(ArtProvider.GUIBounds.Height / 2 - ArtProvider.Padding.Y * 2)) { DoBorder = true });

			int halfWidth = ArtProvider.GUIBounds.Width / 2;
			AddWhiteLabel("Description", CurrentLevel.Description, 
				new Vector2((int)(mainBounds.X + mainBounds.Width / 2), this.runningHeight), halfWidth, true, null, true);

			// Formats the paper size as, for example, "1024 x 768".
			AddWhiteLabel("Level Size", string.Format("{0} x {1}", LevelFile.PaperSize.X, LevelFile.PaperSize.Y), new Vector2((int)(mainBounds.X + mainBounds.Width / 2), this.runningHeight), halfWidth, true, null, true);

			AddWhiteLabel("Scoring", "Score Breakdown Below:", new Vector2((int)(mainBounds.X + mainBounds.Width / 2), this.runningHeight), halfWidth, true, null, true);

			// Gold, silver and bronze map to Star3, Star2 and Star1, the same order LevelInfo
			// uses. The rows are indented 16 px into the right column.
			if (CurrentLevel.ChaoticGameModeType == ChaoticGameModeType.Puzzle.ToString())
			{
				AddStarLabelControl(BoltScoreType.Gold, LevelFile.Star3, new Vector2((int)(mainBounds.X + mainBounds.Width / 2 + 16), this.runningHeight));
				AddStarLabelControl(BoltScoreType.Silver, LevelFile.Star2, new Vector2((int)(mainBounds.X + mainBounds.Width / 2 + 16), this.runningHeight));
				AddStarLabelControl(BoltScoreType.Bronze, LevelFile.Star1, new Vector2((int)(mainBounds.X + mainBounds.Width / 2 + 16), this.runningHeight));
			}
			if (CurrentLevel.ChaoticGameModeType == ChaoticGameModeType.Chaos.ToString())
			{
				// Chaos thresholds come from the level file's ChaosModeCriteria rather than the
				// star fields.
				AddStarLabelControl(BoltScoreType.Gold, LevelFile.ChaosModeCriteria.GoldScore, new Vector2((int)(mainBounds.X + mainBounds.Width / 2 + 16), this.runningHeight));
				AddStarLabelControl(BoltScoreType.Silver, LevelFile.ChaosModeCriteria.SilverScore, new Vector2((int)(mainBounds.X + mainBounds.Width / 2 + 16), this.runningHeight));
				AddStarLabelControl(BoltScoreType.Bronze, LevelFile.ChaosModeCriteria.BronzeScore, new Vector2((int)(mainBounds.X + mainBounds.Width / 2 + 16), this.runningHeight));
			}


		}

	}
}
