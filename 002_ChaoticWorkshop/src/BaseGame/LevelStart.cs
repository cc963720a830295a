/*
 * Runs a random intro sandbox level as a non-pausable start-screen background with the GUI hidden,
 * and draws a version label, the player's star total and the current music label over it. The
 * constructor picks the level file. LoadContent builds the overlay widgets and sets the simulation
 * running. UpdateScene ticks the music label. DrawScene draws the three overlays after the level,
 * inside one sprite batch.
 */
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI;
using ChaoticWorkshop.SDK.UI.Controls;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using System;
using VerticesEngine;
using VerticesEngine.Audio;
using VerticesEngine.Graphics;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Events;
using VerticesEngine.UI.Themes;
using VerticesEngine.Input;
using VerticesEngine.UI;
using Microsoft.Xna.Framework.Graphics;

namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// Start-screen scene: plays a random intro level with the GUI hidden, and draws
    /// the version, star total and music label on top.
    /// </summary>
    public class LevelStart : ChaoticBaseLevelScene
    {
        ScoreUIButton StarCount;
        /// <summary>
        /// Static, so it keeps growing across start-screen instances and shifts which intro is
        /// picked each time one is built.
        /// </summary>
        public static int LevelStarIndex = 0;

        MusicLabel musicLabel;

        public LevelStart()
            : base(vxStartGameMode.File, "")
        {
            IsPausable = false;
            IsStartBackground = true;
            IsGUIVisible = false;
            IsSceneDimmedOnCover = false;
            LevelStarIndex++;

            try
            {
                // The intro number is (random 1..8 + LevelStarIndex) % 10, clamped to 1..10, so a
                // remainder of 0 becomes 1 and the result is 1..9; e.g. random 5 with index 7
                // gives 12 % 10 = 2, so Intro2.sbx is loaded.
                FilePath = System.IO.Path.Combine("Content", "Levels/Intros/Intro" + (MathHelper.Clamp((new Random().Next(1, 9) + LevelStarIndex) % 10, 1, 10)).ToString() + ".sbx");
            }
            catch
            {
                // If building the Content path throws, a path under ../Resources is used instead,
                // with a fresh random draw.
                FilePath = System.IO.Path.Combine("../Resources/Content/Levels/Intros/Intro" + (MathHelper.Clamp((new Random().Next(1, 9) + LevelStarIndex) % 10, 1, 10)).ToString() + ".sbx");
            }
        }

        public override void LoadContent()
        {
            base.LoadContent();

            HideIfCovered = false;
            StarCount = new ScoreUIButton(Engine);
            // Set here so the intro level simulates as soon as the scene loads.
            SimulationStatus = SimulationStatus.Running;
            musicLabel = new MusicLabel(Engine, vxAudioManager.Music.CurrentSongIndex);
        }

        internal static void GoProButton_Clicked(object sender, vxGuiItemClickEventArgs e)
        {
            vxSceneManager.AddScene(new UpgradeScreen(false));
        }

        public override void UnloadContent()
        {
            base.UnloadContent();
        }

        protected override void OnFirstUpdate()
        {
            base.OnFirstUpdate();
        }

        public override void UpdateScene()
        {
            base.UpdateScene();
            musicLabel.Update();
        }

        public override void DrawScene()
        {
            base.DrawScene();
            // Reapplied on every draw, so the level's GUI stays hidden for as long as this scene
            // is drawn.
            IsGUIVisible = false;
            float versionLabelScale = 0.5f;
            string text = "v. " + vxEngine.Instance.Game.Version;
            Vector2 size = vxGUITheme.Fonts.Font.MeasureString(text) * versionLabelScale;
            // The text sits 10 px from the left edge and 10 px above the bottom edge, using the
            // scaled line spacing as its height.
            Vector2 drawP = new Vector2(10, vxGraphics.GraphicsDevice.Viewport.Height - vxGUITheme.Fonts.Font.LineSpacing * versionLabelScale - 10);
            Vector2 padding = new Vector2(10, 6);
            // The backing panel extends 10 px past the text on each side horizontally and 6 px
            // vertically.
            Rectangle bounds = new Rectangle((int)(drawP.X - padding.X), (int)(drawP.Y - padding.Y), (int)(size.X + padding.X * 2), (int)(size.Y + padding.Y * 2));
            vxGraphics.SpriteBatch.Begin("UI.Version");
            vxGraphics.SpriteBatch.Draw(vxGUITheme.SpriteSheet, bounds, new Rectangle(24, 0, 216, 72), Color.White * TransitionAlpha);
            vxGraphics.SpriteBatch.DrawString(vxGUITheme.Fonts.Font, text, drawP, Color.Black * TransitionAlpha, 0, Vector2.Zero, versionLabelScale, SpriteEffects.None, 1.0f);
            // Both widgets draw with the sprite batch begun above, so these calls must stay
            // between Begin and End.
            StarCount.Draw();
            musicLabel.Draw();
            vxGraphics.SpriteBatch.End();
        }

        /// <summary>
        /// Left empty, so calls to advance to a next level or reload it do nothing on the start
        /// screen.
        /// </summary>
        public override void LoadNextLevel()
        {
        }

        public override void ReloadCurrentLevel()
        {
        }
    }
}
