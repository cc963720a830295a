/*
 * Lets a level author set a puzzle level's gold, silver and bronze thresholds, labelled as minimum
 * entity counts. LoadContent starts the spinners from the level file's Star3, Star2 and Star1
 * values. OnOKButtonClicked writes the spinner values into LevelFile.PuzzleModeCriteria and then
 * hands off to the base handler.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI.Dialogs;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.BaseGame.GameMode
{
    public class BaseGamePuzzleCriteriaDialog : ChaoticGameModeCriteriaDialog
    {
        protected override Texture2D PreviewTexture =>BaseGamePuzzleModeMainMenu.PreviewLogo;

        /// <summary>
        /// Created in LoadContent and read by OnOKButtonClicked, so the dialog must load before OK
        /// is handled.
        /// </summary>
        vxSpinnerControl goldSpinnerScore;
        vxSpinnerControl silverSpinnerScore;
        vxSpinnerControl bronzeSpinnerScore;

        public BaseGamePuzzleCriteriaDialog() : base("Puzzle Criteria")
        {
        }

        protected override string CriteriaDescription => "The Base Puzzle Game's score is set by ";

        public override void LoadContent()
        {
            base.LoadContent();

            AddWhiteLabel("Scores", " ",new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight),mainBounds.Width / 2,false);

            AddWhiteLabel("Criteria", "Min. Number of Entities to Score", new Vector2(mainBounds.Center.X, runningHeight), mainBounds.Width / 2);
            // Moves the layout cursor down one small-font line so the spinners start below the
            // criteria label.
            runningHeight += tinyFont.LineSpacing;

            // Gold reads Star3 and bronze reads Star1, so the star count rises with the medal.
            goldSpinnerScore = AddStarSpinnerControls(BoltScoreType.Gold, LevelFile.Star3,new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), 1, 72);
            silverSpinnerScore = AddStarSpinnerControls(BoltScoreType.Silver, LevelFile.Star2, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), 1, 72);
            bronzeSpinnerScore = AddStarSpinnerControls(BoltScoreType.Bronze, LevelFile.Star1, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), 1, 72);
        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            LevelFile.PuzzleModeCriteria.GoldScore = goldSpinnerScore.Value;
            LevelFile.PuzzleModeCriteria.SilverScore = silverSpinnerScore.Value;
            LevelFile.PuzzleModeCriteria.BronzeScore = bronzeSpinnerScore.Value;
            base.OnOKButtonClicked(sender, e);
        }
    }
}
