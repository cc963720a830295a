/*
 * Shows one chapter of Chaos levels as a flip-book page holding a 5 by 2 grid of buttons, ten
 * levels per chapter. Each chapter after the first opens once the profile's star count reaches 12
 * per earlier chapter; until then, Draw covers the grid with a panel giving the shortfall. Paging
 * never changes this instance in place. Instead it removes the screen and pushes a new one for the
 * adjacent chapter, which rebuilds its buttons in LoadContent. Clicking a button loads that Chaos
 * level behind a loading screen.
 */
using Microsoft.Xna.Framework;
using System;
using ChaoticWorkshop.SDK.UI;
using VerticesEngine.UI;
using VerticesEngine.UI.Events;
using VerticesEngine.Screens.Async;
using VerticesEngine;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using ChaoticWorkshop.SDK;
using VerticesEngine.UI.Themes;
using ChaoticWorkshop.SDK.UI.Dialogs;

namespace ChaoticWorkshop.BaseGame
{
    public class BaseGameChaosModeLevelSelectScreen : FlipBookBaseDialog
    {
        int ChapterNumber = 1;

        /// <summary>
        /// This is read from the profile once, in LoadContent, and both the unlock test and Draw
        /// reuse it.
        /// </summary>
        int starCount = 0;

        protected override int MaxSlide
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// This is a direct cast, so it throws if the engine's game is any other type.
        /// </summary>
        public CartoonSandboxGame CrtnGame
        {
            get
            {
                return (CartoonSandboxGame)Engine.Game;
            }
        }

        bool ReturnToMainMenu;

        /// <summary>
        /// The title is built from the chapter number, and the base also receives ChapterNumber -
        /// 1.
        /// </summary>
        public BaseGameChaosModeLevelSelectScreen(int ChapterNumber, bool ReturnToMainMenu)
            : base("Chapter " + ChapterNumber, ChapterNumber - 1) 
        {
            this.ReturnToMainMenu = ReturnToMainMenu;
            this.ChapterNumber = ChapterNumber;
            TransitionOnTime = TimeSpan.FromSeconds(0.2f);
            TransitionOffTime = TimeSpan.FromSeconds(0.2f);
        }

        public override void LoadContent()
        {
            base.LoadContent();

            starCount = ChaoticWorkshop.SDK.ChaoticProfile.StarCount;
            
            // Each column step is MainBounds.Width / 5 and each row step is MainBounds.Height / 2.
            // A button is that step minus the scaled 40x35 size, so the size becomes the gap
            // between buttons.
            var size = vxLayout.GetScaledSize(40, 35);

            var xIncrement = (MainBounds.Width/5) - size.X;
            var yIncrement = (MainBounds.Height/2) - size.Y;

            // Buttons get startingLevel + 1 and upward, so chapter 2 gives levels 11 to 20.
            var startingLevel = (ChapterNumber * 10) - 10;


            for (int y = 0; y < 2; y++)
            {
                for (int x = 0; x < 5; x++)
                {
                    var newSelectButton = new BaseGameChaosModeLevelSelectButton(Engine, startingLevel+1, new Vector2(MainBounds.X + (xIncrement + size.X) * x, MainBounds.Y + (yIncrement + size.Y) * y), (int)xIncrement, (int)yIncrement);
                    // Meeting the chapter's star threshold unlocks every button in it, whatever
                    // its stored state. Otherwise the profile's per-level lock stays. Chapter 3
                    // needs 24 stars.
                    if(starCount >= 12 * (ChapterNumber-1) || ChapterNumber == 1)
                    {
                        newSelectButton.Locked = false;
                    }
                    startingLevel++;
                    newSelectButton.Clicked += LvlSlctBtn_Clicked;
                    UIManager.Add(newSelectButton);
                }
            }            
        }

        public override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// The chapter changes here only to build the replacement screen, which reads its own
        /// chapter from the constructor.
        /// </summary>
        public override void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            ChapterNumber++;
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(new BaseGameChaosModeLevelSelectScreen(ChapterNumber, ReturnToMainMenu), PlayerIndex.One);
        }

        public override void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            ChapterNumber--;
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(new BaseGameChaosModeLevelSelectScreen(ChapterNumber, ReturnToMainMenu), PlayerIndex.One);
        }

        void LvlSlctBtn_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            var button = (LevelSelectButton)e.GUIitem;
            vxLoadingScreen.Load(Engine, true, PlayerIndex.One, new BaseGameChaosModeLevel(button.LevelNumber));
        }

        public override void Update()
        {
            // The buttons fade with the screen's transition.
            UIManager.Alpha = TransitionAlpha;
            UIManager.Update();
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();

            // The same threshold as in LoadContent. With chapter 3 and 20 stars, numNeeded is 24 -
            // 20 = 4.
            if (starCount < 12 * (ChapterNumber - 1))
            {
                var numNeeded = (12 * (ChapterNumber - 1)) - starCount;

                vxGraphics.SpriteBatch.Begin("UI.LevelSelect.LockedOverlay");

                var dialogBounds = new Rectangle(MainBounds.X + (int)(100*vxLayout.ScaleAvg), MainBounds.Y + (int)(125*vxLayout.ScaleAvg), MainBounds.Width - (int)(200 * vxLayout.ScaleAvg), MainBounds.Height - (int)(250 * vxLayout.ScaleAvg));
                vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, dialogBounds, ArtProvider.TitleSpriteSheetRegion, Color.Black * 0.5f * TransitionAlpha);

                // The panel is drawn once in translucent black, then shifted 5 pixels up and left
                // and drawn again in white, which leaves a drop shadow. The text below uses the
                // same trick.
                dialogBounds.Location -= new Point(5);
                vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, dialogBounds, ArtProvider.TitleSpriteSheetRegion, Color.White * TransitionAlpha);

                var textLocation = new Vector2(dialogBounds.X + (int)(65 * vxLayout.ScaleAvg), dialogBounds.Y + (int)(42 * vxLayout.ScaleAvg));

                vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, string.Format("You need {0}\nmore Bolts", numNeeded), textLocation, Color.Black * 0.75f * TransitionAlpha, 0, Vector2.Zero, vxLayout.Scale, SpriteEffects.None, 1);
                textLocation -= new Vector2(5);
                vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.FontTitle, string.Format("You need {0}\nmore Bolts", numNeeded), textLocation, Color.White * TransitionAlpha, 0, Vector2.Zero, vxLayout.Scale, SpriteEffects.None, 1);

                ChaoticWorkshop.SDK.UI.ChaoticUI.DrawThreeBolts(new Vector2(dialogBounds.Right - vxLayout.GetScaledWidth(128), dialogBounds.Center.Y + vxLayout.GetScaledHeight(0)), 0, 1, SpriteEffects.None);

                vxGraphics.SpriteBatch.End();
            }
        }
    }
}
