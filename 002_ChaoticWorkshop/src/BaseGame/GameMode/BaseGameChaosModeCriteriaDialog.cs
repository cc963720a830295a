/*
 * Lets a level author set a chaos-mode level's medal thresholds and time limit. LoadContent builds
 * three star spinners and a time spinner, each starting from the matching value in
 * LevelFile.ChaosModeCriteria. OnOKButtonClicked copies the spinner values back into those same
 * fields before the base handler runs. The spinners exist only after LoadContent, so the OK
 * handler relies on the dialog having loaded first.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI.Dialogs;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.BaseGame.GameMode
{
    public class BaseGameChaosModeCriteriaDialog : ChaoticGameModeCriteriaDialog
    {
        protected override Texture2D PreviewTexture => BaseGameChaosModeMainMenu.PreviewLogo;

        /// <summary>
        /// Created in LoadContent and read back in OnOKButtonClicked.
        /// </summary>
        vxSpinnerControl goldSpinnerScore;
        vxSpinnerControl silverSpinnerScore;
        vxSpinnerControl bronzeSpinnerScore;
        vxSpinnerControl timeLimitSpinner;
       

        public BaseGameChaosModeCriteriaDialog() : base("Chaos Criteria")
        {
        }

        protected override string CriteriaDescription => "The Score here is set by destroying as many objects in a single run as possible";

        public override void LoadContent()
        {
            base.LoadContent();


            AddWhiteLabel("Criteria", "Destruction Score", new Vector2(mainBounds.Center.X, runningHeight), mainBounds.Width / 2);
            // Moves the layout cursor back up one small-font line after the label, so the spinners
            // that follow sit closer to it.
            runningHeight -= tinyFont.LineSpacing;

            int spinnerWidth = 128;
            int spinnerSpacing = 125;
            goldSpinnerScore = AddStarSpinnerControls(BoltScoreType.Gold, LevelFile.ChaosModeCriteria.GoldScore, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight),spinnerSpacing, spinnerWidth);
            silverSpinnerScore = AddStarSpinnerControls(BoltScoreType.Silver, LevelFile.ChaosModeCriteria.SilverScore, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), spinnerSpacing, spinnerWidth);
            bronzeSpinnerScore = AddStarSpinnerControls(BoltScoreType.Bronze, LevelFile.ChaosModeCriteria.BronzeScore, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), spinnerSpacing, spinnerWidth);

            // Moves down one small-font line before the time-limit label.
            runningHeight += tinyFont.LineSpacing;
            AddWhiteLabel("Time Limit", "Set the Time Limit to achieve the score", new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), mainBounds.Width / 2);
            runningHeight -= tinyFont.LineSpacing;

            timeLimitSpinner = AddSpinnerControls(LevelFile.ChaosModeCriteria.TimeInSeconds, new Vector2(mainBounds.X + mainBounds.Width / 2, runningHeight), 1, 64);

        
        }

        public override void OnOKButtonClicked(object sender, vxGuiItemClickEventArgs e)
        {
            LevelFile.ChaosModeCriteria.GoldScore = goldSpinnerScore.Value;
            LevelFile.ChaosModeCriteria.SilverScore = silverSpinnerScore.Value;
            LevelFile.ChaosModeCriteria.BronzeScore = bronzeSpinnerScore.Value;
            LevelFile.ChaosModeCriteria.TimeInSeconds = timeLimitSpinner.Value;
            // The criteria are written before the base handler runs, so whatever it does already
            // sees the new values.
            base.OnOKButtonClicked(sender, e);
        }
    }
}
