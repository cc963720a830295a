/*
 * Shows one slide of the sandbox tutorial, with its configuration read from the sandbox tutorial
 * config folder; moving between slides replaces this screen with a new instance at the
 * neighbouring index.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.UI.Events;

namespace ChaoticWorkshop.SDK
{
    public class SandboxTutorialScreen : TutorialBaseScreen
    {
        string[] TutorialText = new string[]
        {
            "The Chaotic Workshops Sandbox is where you can let your creativity roam!",
            "The main toolbar starts with  New, Open, Save and Save As buttons",
            "You can Undo and Redo editing with these buttons!",
            "The first button here lets you test your level. The next lets you change propteries like Name, Scoring etc...",
            "The first button opens your toolbox and the next lets you see item propteries.",
            "You've seen these before! They do the same here too!",
            "When you're testing your level, use this button to set the hint screen for your level.",
            "This last one lets you exit testing to go back to editing your level!",
            "You have access to two new items in your toolbox in sandbox mode. Criteria Boxes!",
            "You can set the criteria using the properties tab for the criteria entities.",
            "Now go experiment, build, create, create chaos in your workshop!",
        };

        /// <summary>
        /// SlideIndex goes to the base constructor and is then assigned again; the texture is
        /// cleared and both transitions take 0.2 seconds, so slide changes fade quickly.
        /// </summary>
        public SandboxTutorialScreen(int SlideIndex) : base("Tutorial", SlideIndex)
        {
            this.SlideIndex = SlideIndex;
            texture = null;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);
        }

        /// <summary>
        /// Resolves to Content/config/tutorials/sandbox, joined with the platform's path separator.
        /// </summary>
        protected override string ConfigPath => Path.Combine("Content", "config", "tutorials", "sandbox");

        /// <summary>
        /// Removes itself before adding the next slide, so tutorial screens do not pile up; the
        /// index is incremented without clamping in this method.
        /// </summary>
        public override void NextSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(new SandboxTutorialScreen(SlideIndex + 1), PlayerIndex.One);
        }

        /// <summary>
        /// Same replacement as NextSlide_Clicked, one slide back, and also always for
        /// PlayerIndex.One.
        /// </summary>
        public override void PrevSlide_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            vxSceneManager.RemoveScene(this);
            vxSceneManager.AddScene(new SandboxTutorialScreen(SlideIndex - 1), PlayerIndex.One);
        }
    }
}
