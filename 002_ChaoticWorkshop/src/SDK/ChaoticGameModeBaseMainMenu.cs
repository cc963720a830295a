/*
 * Shows each registered game mode's main menu as one page of a flip book. The static index is
 * shared by every instance and records which mode is on screen. Paging changes that index, removes
 * this scene and adds the main menu screen of the mode at the new position in
 * ChaoticGameModeManager's list. The list's order is therefore the page order.
 */
using System;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using ChaoticWorkshop.SDK.UI.Dialogs;

namespace ChaoticWorkshop.SDK
{
    public class ChaoticGameModeBaseMainMenu : FlipBookBaseDialog
    {
        protected IChaoticGameMode gameMode;

        /// <summary>
        /// Kept static because each page turn builds a new screen, so the position must outlive any
        /// single instance; the constructor also hands it to the base.
        /// </summary>
        internal static int index = 0;

        public override int SlideIndex
        {
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// The last valid slide is the last list position, so three registered modes give a maximum
        /// of 2.
        /// </summary>
        protected override int MaxSlide => ChaoticGameModeManager.Count - 1;

        public ChaoticGameModeBaseMainMenu(IChaoticGameMode gameMode) : base(gameMode.Title, index)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            this.gameMode = gameMode;
        }

        public override void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            // The index moves before the lookup, so GameModes[index] gives the neighbouring mode
            // whose menu screen replaces this one.
            index++;
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(ChaoticGameModeManager.GameModes[index].GetMainMenuScreen(), Microsoft.Xna.Framework.PlayerIndex.One);
        }

        public override void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            index--;
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(ChaoticGameModeManager.GameModes[index].GetMainMenuScreen(), Microsoft.Xna.Framework.PlayerIndex.One);
        }

        public override void Update()
        {
            // Fades the controls together with the screen's 0.2 second transition.
            UIManager.Alpha = TransitionAlpha;
            UIManager.Update();
            base.Update();
        }
    }
}
