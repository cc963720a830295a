/*
 * Shows one chapter of puzzle levels as a grid of ten buttons, two rows of five, and loads the
 * chosen level behind a loading screen. A chapter's buttons unlock when the player's star count
 * reaches 12 for each chapter before it, and chapter 1 is always open. The next and previous slide
 * handlers replace this screen with a new one for the neighbouring chapter, so LoadContent builds
 * that chapter's grid afresh. The star count is read once in LoadContent and Draw reuses it for
 * the locked overlay, so the lock state and the overlay always agree.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.UI.Dialogs;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.UI;
using VerticesEngine.UI.Events;
using VerticesEngine.Screens.Async;
using VerticesEngine.Input;
using VerticesEngine.UI.Themes;
using VerticesEngine.Graphics;


namespace ChaoticWorkshop.BaseGame
{
	public class BaseGamePuzzleModeLevelSelectScreen : FlipBookBaseDialog
	{
		/// <summary>
		/// Cached from the profile in LoadContent; Draw compares it against the same 12-per-chapter
		/// threshold used to unlock the buttons.
		/// </summary>
		int starCount = 0;
		private int ChapterNumber = 1;
		private bool ReturnToMainMenu;

		protected override int MaxSlide
		{
			get
			{
				return 3;
			}
		}

		public CartoonSandboxGame CrtnGame
		{
			get
			{
				return (CartoonSandboxGame)Engine.Game;
			}
		}

		/// <summary>
		/// The base receives the title text and ChapterNumber - 1, so chapter 1 passes 0.
		/// </summary>
		public BaseGamePuzzleModeLevelSelectScreen(int ChapterNumber, bool ReturnToMainMenu) : base("Chapter " + ChapterNumber, ChapterNumber - 1)
		{
			this.ReturnToMainMenu = ReturnToMainMenu;
			this.ChapterNumber = ChapterNumber;
			TransitionOnTime = TimeSpan.FromSeconds(0.2);
			TransitionOffTime = TimeSpan.FromSeconds(0.2);
		}

		public override void LoadContent()
		{
			base.LoadContent();

			starCount = ChaoticProfile.StarCount;

			// Lay out the position where the page elements will be placed.
			var spacing = vxLayout.GetScaledSize(40f, 35f);
			// Each of the five columns gets a fifth of the width minus the spacing, and x steps by
			// levelWidth + spacing.X; for a width of 1000 and spacing of 40, levelWidth is 160 and
			// the columns start at 0, 200, 400, 600 and 800.
			float levelWidth = MainBounds.Width / 5 - spacing.X;
			float levelHeight = MainBounds.Height / 2 - spacing.Y ;
			// Zero-based offset of the chapter's first level; chapter 3 gives 20, and the buttons
			// show 21 to 30 because each is built with LevelNumber + 1.
			int LevelNumber = ChapterNumber * 10 - 10;
			// Create the level select controls.
			for (int y = 0; y < 2; y++)
			{
				for (int x = 0; x < 5; x++)
				{
					// Create the level.

					LevelSelectButton lvl = new LevelSelectButton(Engine, LevelNumber+1,
					                                     new Vector2(MainBounds.X +
                                                                     (levelWidth + spacing.X) * x,
                                                                     MainBounds.Y + 
					                               (levelHeight + spacing.Y) * y), (int)levelWidth, (int)levelHeight );
					// Chapter 3 needs 24 stars. The test does not depend on x or y, so all ten
					// buttons share one lock state; buttons that fail it keep whatever Locked
					// value LevelSelectButton starts with.
					if(starCount >= 12*(ChapterNumber-1)|| ChapterNumber == 1)
					{
						lvl.Locked = false;
					}
					LevelNumber++;

					// Hook up event handlers.
					lvl.Clicked += LvlSlctBtn_Clicked;

					// Add the control to the screen.
					UIManager.Add(lvl);

				}
			}
		}

		public override void OnCancel(PlayerIndex playerIndex)
		{
			base.OnCancel(playerIndex);
		}

		/// <summary>
		/// A new screen is built instead of reusing this one, so LoadContent recomputes the button
		/// numbers and lock state for the new chapter.
		/// </summary>
		public override void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
		{
			ChapterNumber++;
			vxSceneManager.RemoveScene(this);
			vxSceneManager.AddScene(new BaseGamePuzzleModeLevelSelectScreen(ChapterNumber, ReturnToMainMenu), PlayerIndex.One);
		}

		public override void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
		{
			ChapterNumber--;
			vxSceneManager.RemoveScene(this);
			vxSceneManager.AddScene(new BaseGamePuzzleModeLevelSelectScreen(ChapterNumber, ReturnToMainMenu), PlayerIndex.One);
		}

		/// <summary>
		/// Only the buttons created in LoadContent subscribe to this handler, so the cast to
		/// LevelSelectButton holds.
		/// </summary>
		private void LvlSlctBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
		{
			var btn = (LevelSelectButton)e.GUIitem;
			vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new BaseGamePuzzleLevel(btn.LevelNumber));
		}

		public override void Update()
		{
			// The alpha is set before the controls update, so the buttons fade with the screen's
			// transition.
			UIManager.Alpha = TransitionAlpha;
			UIManager.Update();
			base.Update();
		}

		public override void Draw()
		{
			base.Draw();

			// Uses the same threshold as the unlock test; in chapter 2 with 7 stars, 5 more bolts
			// are shown as needed.
			if (starCount < 12 * (ChapterNumber - 1))
			{
				int BoltsNeeded = 12 * (ChapterNumber - 1) - starCount;
				vxGraphics.SpriteBatch.Begin("UI.LevelSelect.LockedOverlay");
				Rectangle popUpDlg = new Rectangle(MainBounds.X + vxLayout.GetScaledWidth(100), MainBounds.Y + vxLayout.GetScaledHeight(125), MainBounds.Width-vxLayout.GetScaledWidth(200), MainBounds.Height-vxLayout.GetScaledHeight(250));
				vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, popUpDlg, ArtProvider.TitleSpriteSheetRegion, Color.Black * 0.5f * TransitionAlpha);

				// The panel is drawn first in translucent black, then 5 pixels up and left in
				// white, which leaves a drop shadow; the text at 138 repeats this.
				popUpDlg.Location -= new Point(5);
				vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, popUpDlg, ArtProvider.TitleSpriteSheetRegion, Color.White * TransitionAlpha);

				Vector2 TextLocation = new Vector2(popUpDlg.X + vxLayout.GetScaledWidth(65), popUpDlg.Y + vxLayout.GetScaledHeight(42));

				vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, String.Format("You need {0}\nmore Bolts", BoltsNeeded), TextLocation, Color.Black * 0.75f * TransitionAlpha, 0,
								  Vector2.Zero, vxLayout.Scale, SpriteEffects.None, 1);
				TextLocation -= new Vector2(5);
				vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, String.Format("You need {0}\nmore Bolts", BoltsNeeded), TextLocation, Color.White * TransitionAlpha, 0,
								  Vector2.Zero, vxLayout.Scale, SpriteEffects.None, 1);

				ChaoticUI.DrawThreeBolts(new Vector2(popUpDlg.Right - vxLayout.GetScaledWidth(128), popUpDlg.Center.Y + vxLayout.GetScaledHeight(0)));
				vxGraphics.SpriteBatch.End();
			}

		}
	}
}
