/*
 * Shows the main level tutorial one slide at a time, with the slide index chosen by the
 * constructor. Moving forward or back replaces the current screen with a new LevelTutorialScreen
 * whose index is one higher or lower. Each slide is therefore its own scene and carries no state
 * from the previous one.
 */
using System.IO;
using Microsoft.Xna.Framework;
using VerticesEngine;
using VerticesEngine.UI.Events;
using ChaoticWorkshop.SDK;

namespace ChaoticWorkshop.BaseGame
{
    public class LevelTutorialScreen : TutorialBaseScreen
    {
        /// <summary>
        /// Sixteen messages in slide order. They cover the goal, the play and reset controls, move
        /// and rotate, snapping, flip, delete, the toolbox, item limits, level info and hints, and
        /// camera controls.
        /// </summary>
        string[] TutorialText = new string[]
        {
            "Welcome to The Chaotic Workshop! Where you must experiment to solve different physics puzzels!",
            "There's very little hand holding or teaching in this game, so listen up! This is (almost) all you'll get!",
            "To solve the puzzles you need to get the required items to the Green Goal squares! But there's a catch...",
            "Some items like explosives, wind & ropes add a bit of chaos & can cause slightly different results each try, so build accordingly!",
            "Test your contraption with the 'Play' button! Or Reset or pause the level with the next two buttons here.",
            "Toggle between Move and Rotate with this button here.",
            "To move an item, simply select it and drag it. To rotate, drag up or down on the item while in rotate mode.",
            "This button toggles between 'Position  Snapping' and 'Free Movement'!",
            "This button here will flip the item !",
            "I bet you can figure out what This one does (p.s. deletes)",
            "To see what items you have to work with, click to open the Toolbox!",
            "Most puzzles though limit how many of each item you can use!",
            "Click here to see information about the level such as scoring and to get a hint if your stuck!",
            "The Hint Level controls how much of the solution is uncovered. But you give up a star for each hint!",
            "Finally, You can zoom and pan by pinching and dragging two fingers on the screen",
            "That's all the help you get! The point of the game is to experiment, see what happens & out smart the Chaos! So get cracking!",
        };

        public LevelTutorialScreen(int SlideIndex) : base("Tutorial", SlideIndex)
        {
        }

        /// <summary>
        /// The base class's config path resolves to Content, config, tutorials and main, joined
        /// with the platform's path separator.
        /// </summary>
        protected override string ConfigPath => Path.Combine("Content", "config", "tutorials", "main");

        public override void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            // Removing this screen before adding the next keeps a single tutorial screen open; for
            // example, slide 3 is replaced by slide 4.
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(new LevelTutorialScreen(SlideIndex + 1), PlayerIndex.One);
        }

        public override void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            // Going back builds a fresh screen for SlideIndex - 1, so slide 3 becomes slide 2.
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(new LevelTutorialScreen(SlideIndex - 1), PlayerIndex.One);
        }
    }
}
