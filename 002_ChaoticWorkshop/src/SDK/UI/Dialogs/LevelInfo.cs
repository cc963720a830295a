
/*
 * Derives a star score for a finished level. Puzzle mode gives 3, 2 or 1 when the item count is at
 * or under the Star3, Star2 or Star1 limit, and Chaos mode gives the same when the destruction
 * score reaches the Gold, Silver or Bronze mark. Other modes stay at 0. The hint level reached is
 * then subtracted.
 */
namespace ChaoticWorkshop.SDK.UI.Dialogs
{
	public class LevelInfo
	{
		ChaoticBaseLevelScene level;

		public string LevelName="LevelName";

		public int Score;
		public string GameMode="";

		public LevelInfo(ChaoticBaseLevelScene level)
		{
			this.level = level;

			this.LevelName = level.Title;

			this.GameMode = level.ChaoticGameModeType;


			if (GameMode == ChaoticGameModeType.Puzzle.ToString())
			{
				if (level.ItemCountBtn.ItemCount <= level.SandBoxFile.Star3)
					Score = 3;
				else if (level.ItemCountBtn.ItemCount <= level.SandBoxFile.Star2)
					Score = 2;
				else if (level.ItemCountBtn.ItemCount <= level.SandBoxFile.Star1)
					Score = 1;
			}
			if (GameMode == ChaoticGameModeType.Chaos.ToString())
			{

				if (level.DestructionCriteria.CurrentScore>= level.DestructionCriteria.GoldScore)
					Score = 3;
				else if (level.DestructionCriteria.CurrentScore >= level.DestructionCriteria.SilverScore)
					Score = 2;
				else if (level.DestructionCriteria.CurrentScore >= level.DestructionCriteria.BronzeScore)
					Score = 1;

			}

			// Nothing clamps the result, so 1 star with hint level 2 gives -1.
			Score -= level.MaxHintLevelReached;
		}

		public LevelInfo()
		{
			this.LevelName = "A really long Level Name";

			this.GameMode = "Puzzle";

			Score = 3;
		}
	}
}
