/*
 * Plays Space Escape runs through the shared GameRunner: choosing modes and ships, steering with
 * the on-screen joystick, taking power-ups, being attacked, dying and restarting, and reaching
 * achievement goals. Most tests start a run with StartRun, which seeds the level's random. They
 * then place entities with AddItem at offsets from the ship and step frames until an outcome
 * shows, with a frame limit on each wait. Dispose returns to the main menu after every test, so a
 * test that fails midway does not leave the next one inside a run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SpaceEscape.Entities;
using SpaceEscape.UI;
using VerticesEngine;
using VerticesEngine.Profile;
using VerticesEngine.UI;
using VerticesEngine.UI.MessageBoxs;
using Xunit;

namespace SpaceEscape.Tests
{
    [Collection("game")]
    public class PlayTests : IDisposable
    {
        readonly GameRunner runner;

        public PlayTests(GameRunner runner) => this.runner = runner;

        public void Dispose() => runner.BackToMainMenu();

        [Fact]
        public void EachModeOpensShipSelectAndLaunchesItsSceneWithTheChosenShip()
        {
            // The array is indexed by menu position, matching the first three play-menu entries
            // asserted below.
            var scenes = new[] { typeof(Level01MissileRaceScene), typeof(Level02DogFightModeScene), typeof(Level03InsaneModeScene) };
            for (int mode = 0; mode < 3; mode++)
            {
                runner.Top<MainMenuScreen>().MenuEntries[0].Select();
                Assert.True(runner.RunUntil(() => runner.Top<GamePlayChoiceScreen>()?.IsActive == true));
                Assert.Equal(new[] { "Sprint to Orbit", "Fighter Escape", "Insane Mode", "Exit" },
                    runner.Top<GamePlayChoiceScreen>().MenuEntries.Select(e => e.Text));
                runner.Top<GamePlayChoiceScreen>().MenuEntries[mode].Select();
                Assert.True(runner.RunUntil(() => runner.Top<ShipSelectSliderUIScreen>()?.IsActive == true));
                var select = runner.Top<ShipSelectSliderUIScreen>();
                // Single asserts ship select has exactly one slider, whose SelectedIndex follows
                // the arrow keys; ships is read in the UI manager's order, where index 1 is
                // checked to be the Razor Back.
                var slider = select.UIManager.Items.OfType<BaseSliderControl>().Single();
                var ships = select.UIManager.Items.OfType<ShipSelectSliderUIItem>().ToList();

                // The second ship is locked until its goal is met: OK only says so.
                runner.Press(Keys.Right);
                Assert.True(runner.RunUntil(() => slider.SelectedIndex == 1));
                Assert.Equal(ShipsKeys.RazorBack, ships[1].ShipsKeys);
                Assert.False(ships[1].IsUnlocked);
                runner.Press(Keys.Enter);
                // Enter on a locked ship only posts a Locked notification and starts no run, so
                // Run stays null.
                Assert.Contains(vxNotificationManager.Notifications, n => n.Text == "Locked");
                Assert.Null(runner.Run);

                runner.Press(Keys.Left);
                // Waiting on SelectedIndex rather than a fixed frame count lets the slider finish
                // moving before Enter is pressed.
                Assert.True(runner.RunUntil(() => slider.SelectedIndex == 0));
                runner.Press(Keys.Enter);
                Assert.True(runner.RunUntil(() => runner.Run?.IsActive == true));
                Assert.IsType(scenes[mode], runner.Run);
                // Going back to index 0 launches every mode with MarkTwo.
                Assert.Equal(ShipsKeys.MarkTwo, runner.Run.LocalPlayerShip.ShipStats.ShipsKeys);
                runner.LeaveRun();
            }
        }

        [Fact]
        public void InARunTheJoystickSteersTheHudCountsAndStagesFollowTheAltitude()
        {
            // Mode 2 is the third play-menu entry, Insane Mode, whose stages are checked at the
            // end of this test.
            var level = runner.StartRun(2);
            var ship = level.LocalPlayerShip;
            var viewport = runner.Game.GraphicsDevice.Viewport;
            // The joystick centre is half the screen width across and 85 percent down; on a 1280
            // by 720 viewport that is (640, 612).
            var stick = new Vector2(viewport.Width / 2, viewport.Height * 0.85f);

            // Dragging from the joystick's centre steers the ship that way.
            runner.Mouse(stick + new Vector2(60, 0), true);
            // Sixty frames of a drag 60 pixels right must give positive X velocity; the left drag
            // then gets 90 frames, enough to turn that speed negative.
            runner.Frames(60);
            Assert.True(ship.PhysicCollider.LinearVelocity.X > 0);
            runner.Mouse(stick - new Vector2(60, 0), true);
            runner.Frames(90);
            Assert.True(ship.PhysicCollider.LinearVelocity.X < 0);
            // Releasing at the centre leaves the button up for the rest of the run.
            runner.Mouse(stick, false);

            Assert.True(level.ScoreHandler.Time.TotalSeconds > 1);
            Assert.True(level.GetAltitude() > 0);
            Assert.True(level.InitialStage.IsReached);
            // Messages are counted before the stage jumps so the banners they add can be counted
            // exactly.
            int messages = level.UIManager.Items.OfType<InGameMessage>().Count();

            // Below zero altitude the warning and its countdown come up.
            ship.Position = new Vector2(ship.Position.X, 20000);
            runner.Frames(120);
            var warning = level.UIManager.Items.OfType<InGameWarningMessage>().Single();
            // The warning fades in, so it gets 120 frames, and its private mAlpha field is read by
            // reflection to confirm it is almost fully shown.
            Assert.True((float)typeof(InGameWarningMessage).GetField("mAlpha", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(warning) > 0.9f);
            Assert.True(level.GetAltitude() < 0);

            // Climbing past the insane mode's stages brings their banners and their enemies.
            ship.Position = new Vector2(ship.Position.X, -2 * 26000);
            // At Y = -52000, twice 26000, all four later stages are reached within two frames.
            runner.Frames(2);
            Assert.True(level.RaptorMissileStage.IsReached && level.MinesStage.IsReached && level.FighterStage.IsReached && level.OrbitalCannonStage.IsReached);
            Assert.Equal(messages + 4, level.UIManager.Items.OfType<InGameMessage>().Count());
            // The homing missiles may appear only after the stage is reached, so this waits up to
            // 900 frames for one that is enabled.
            Assert.True(runner.RunUntil(() => level.Entities.OfType<RaptorHomingMissiles>().Any(m => m.IsEnabled), 900));
            runner.LeaveRun();
        }
    
        [Fact]
        public void PowerUpsAreTakenOnContactAndTakeEffect()
        {
            var level = runner.StartRun(0);
            var ship = level.LocalPlayerShip;
            // A missile placed 3000 below the ship gives the Flare and EMP checks a chaser to act
            // on.
            var missile = level.AddItem(EntityType.Missile, ship.Position + new Vector2(0, 3000));
            runner.Frames(20);
            // The 20 damage leaves room for the Health pick-up to show an effect; health and score
            // are read afterwards as baselines.
            ship.Damage(20);
            float health = ship.Health, score = level.ScoreHandler.Score;
            // Each power-up is placed on the ship itself, so contact comes at once; it must be
            // disposed within 10 frames before its effect is checked. The kinds run in order, so
            // later checks see the effects of earlier ones.
            Action<EntityType, Func<bool>> take = (kind, effect) =>
            {
                var powerUp = level.AddItem(kind, ship.Position);
                Assert.True(runner.RunUntil(() => powerUp.IsDisposed, 10), kind + " was not taken");
                Assert.True(effect(), kind + " took no effect");
            };
            take(EntityType.Shield, () => ship.ShieldStrength > 0.9f);
            take(EntityType.SpeedBoost, () => ship.Boost > 1);
            take(EntityType.Flare, () => ((ChaseEntityBaseClass)missile).GetTarget() is FlareEntity);
            // The EMP must exist as an entity and must have switched off the missile's chase
            // logic.
            take(EntityType.EMP, () => level.Entities.OfType<EMP>().Any() && !((ChaseEntityBaseClass)missile).IsChaseLogicActivae);
            take(EntityType.WaspMissiles, () => level.Entities.OfType<WaspMissle>().Count() == 3);
            // Health is read after the damage, so starting from 80 it is Math.Min(100, 80 + 50),
            // which gives 100.
            take(EntityType.Health, () => ship.Health == Math.Min(100, health + 50));
            // Fifteen frames let the popups' points land before the total is compared.
            runner.Frames(15);
            // The score popups of the shield (10), the speed boost (15) and the EMP (20) add up.
            Assert.True(level.ScoreHandler.Score >= score + 45);
            runner.LeaveRun();
        }

        [Fact]
        public void EnemiesChaseFireAndHitTheShip()
        {
            var level = runner.StartRun(2);
            var ship = level.LocalPlayerShip;

            // A heat seeker homes in and costs health; it counts once it is gone.
            int missiles = level.ScoreHandler.MissileCount;
            // The missile starts 900 to the side and must be disabled within 300 frames, after
            // which the ship has lost health.
            var missile = level.AddItem(EntityType.Missile, ship.Position + new Vector2(900, 0));
            Assert.True(runner.RunUntil(() => !missile.IsEnabled, 300));
            Assert.True(ship.Health < 100);
            Assert.True(level.ScoreHandler.MissileCount > missiles);

            // A gun platform in range and a fighter shoot at the ship.
            float health = ship.Health;
            var gun = level.AddItem(EntityType.OrbitalGun, ship.Position + new Vector2(0, -1500));
            level.AddItem(EntityType.AttackFighter, ship.Position + new Vector2(0, -2500));
            // The platform sits 1500 above the ship and the fighter 2500 above; either can cause
            // the health loss waited for here.
            Assert.True(runner.RunUntil(() => ship.Health < health, 300));

            // A missile set off on a mine, a satellite or a gun platform counts toward its achievement.
            var far = ship.Position + new Vector2(20000, 0);
            // The achievement counters are static on LevelScreenBaseClass and carry over between
            // tests, so they are compared as differences.
            int mines = LevelScreenBaseClass.AchvmntCntMinesDestroyed, satellites = LevelScreenBaseClass.AchvmntCntSatellitesDestroyed;
            level.AddItem(EntityType.Mines, far);
            level.AddItem(EntityType.Satellite, far + new Vector2(0, 2000));
            level.AddItem(EntityType.RaptorMissile, far);
            level.AddItem(EntityType.Missile, far + new Vector2(0, 2000));
            runner.Frames(3);
            Assert.Equal(mines + 1, LevelScreenBaseClass.AchvmntCntMinesDestroyed);
            Assert.Equal(satellites + 1, LevelScreenBaseClass.AchvmntCntSatellitesDestroyed);

            // An ion cannon locks on and fires its blast, which wrecks the ship.
            level.AddItem(EntityType.IonCannon, ship.Position + new Vector2(0, -2000));
            // Separate waits for the blast (600 frames) and the explosion (120 frames) show which
            // step failed.
            Assert.True(runner.RunUntil(() => level.Entities.OfType<IonCannonBlast>().Any(), 600));
            Assert.True(runner.RunUntil(() => ship.HasExploded, 120));
            runner.LeaveRun();
        }

        [Fact]
        public void FirstDeathOffersASecondWindTheLastEndsTheRunAgainstTheBests()
        {
            var level = runner.StartRun(0);
            var ship = level.LocalPlayerShip;

            // Flying into a mine: the repair mini-game, or the reward ad for an extra life.
            level.AddItem(EntityType.Mines, ship.Position);
            Assert.True(runner.RunUntil(() => runner.Top<SecondWindScreen>()?.IsActive == true));
            // Single asserts one FlashingButton; the message box title is then matched exactly.
            runner.Top<SecondWindScreen>().UIManager.Items.OfType<FlashingButton>().Single().Select();
            Assert.True(runner.RunUntil(() => runner.Top<vxMessageBox>()?.Title == "Extra Life Receievd"));
            runner.Top<vxMessageBox>().OKButton.Select();
            Assert.True(runner.RunUntil(() => runner.Top<SecondWindScreen>() == null));
            // The extra life brings the ship back at 50 health with the level still active.
            Assert.Equal(50, ship.Health);
            Assert.True(level.IsActive);

            // Missiles from all sides: the second death ends the run, the missiles it outlived count.
            for (int i = 0; i < 24; i++)
                level.AddItem(EntityType.Missile, ship.Position + 1500 * new Vector2(MathF.Cos(i * 0.26f), MathF.Sin(i * 0.26f)));
            Assert.True(runner.RunUntil(() => runner.Top<EndGameDialog>() != null, 900));
            // A new best can bring its own screen over the game over, so it is closed before the
            // dialog is inspected.
            runner.DismissNewBest();
            Assert.Null(runner.Top<SecondWindScreen>());
            var progress = PlayerGameProgress.Instance;
            // At least 15 missiles are needed for the Razor Back unlock checked below; the same
            // count becomes TopTotalMissiles.
            Assert.True(level.ScoreHandler.MissileCount >= 15, "missiles: " + level.ScoreHandler.MissileCount);
            Assert.Equal(level.ScoreHandler.MissileCount, progress.TopTotalMissiles);
            Assert.Equal(5, runner.Top<EndGameDialog>().InternalGUIManager.Items.OfType<EndGameDialogItem>().Count());

            // 15 missiles earn the Razor Back.
            Assert.True(runner.RunUntil(() => runner.Top<ShipUnlockScreen>() != null));
            runner.Top<ShipUnlockScreen>().OKButton.Select();
            // The unlock screen closes back onto the game over dialog, which must be active again
            // before Restart is pressed.
            Assert.True(runner.RunUntil(() => runner.Top<ShipUnlockScreen>() == null && runner.Top<EndGameDialog>()?.IsActive == true));

            // Restart saves the bests and goes back to ship select.
            runner.Top<EndGameDialog>().OKButton.Select();
            Assert.True(runner.RunUntil(() => runner.Top<ShipSelectSliderUIScreen>()?.IsActive == true));
            // The profile is read straight from the runner's data folder to prove the bests
            // reached disk.
            string profile = File.ReadAllText(Path.Combine(runner.DataRoot, "Settings", "profile.xml"));
            Assert.Contains($"<TopTotalMissiles>{progress.TopTotalMissiles}</TopTotalMissiles>", profile);

            // The next start reads them back, with the ship unlocked.
            PlayerGameProgress.Load();
            // Load replaces Instance with a new object, so the comparisons below read what was
            // saved, not the object the run updated.
            Assert.NotSame(progress, PlayerGameProgress.Instance);
            Assert.Equal(progress.TopAltitude, PlayerGameProgress.Instance.TopAltitude);
            Assert.True(PlayerGameProgress.Instance.CheckUnlockedCriteria(ShipsKeys.RazorBack));
            Assert.True(runner.Top<ShipSelectSliderUIScreen>().UIManager.Items.OfType<ShipSelectSliderUIItem>().ElementAt(1).IsUnlocked);
            // Escape leaves ship select, and LeaveRun then pauses and exits the level still on the
            // stack.
            runner.Press(Keys.Escape);
            Assert.True(runner.RunUntil(() => runner.Top<ShipSelectSliderUIScreen>() == null));
            runner.LeaveRun();
        }

        [Fact]
        public void MissedRepairEndsTheRunOnceThoughTheFallingShipIsHitAgain()
        {
            var level = runner.StartRun(0);
            level.AddItem(EntityType.Mines, level.LocalPlayerShip.Position);
            Assert.True(runner.RunUntil(() => runner.Top<SecondWindScreen>()?.IsActive == true));
            // Tapped at once, the first circle is still far from its mark.
            runner.Press(Keys.Enter);
            Assert.True(runner.RunUntil(() => runner.Top<EndGameDialog>() != null, 400));
            runner.DismissNewBest();
            // Height and time are captured at game over, and neither may change afterwards.
            int height = level.ScoreHandler.Height;
            var time = level.ScoreHandler.Time;

            // Hits on the wreck take its health to 0, twice: the run stays finalised, with one game over.
            level.LocalPlayerShip.Damage(200);
            level.LocalPlayerShip.Damage(200);
            runner.Frames(250);
            // Single proves the repeated zero-health hits opened no second game over.
            Assert.Single(vxSceneManager.GetScenes().OfType<EndGameDialog>());
            // Cancelled, the game over leaves the wreck falling; a mine that reaches it opens no second one.
            runner.Top<EndGameDialog>().CancelButton.Select();
            // The mine is placed on the wreck after Cancel, and 250 frames give any second game
            // over time to appear.
            level.AddItem(EntityType.Mines, level.LocalPlayerShip.Position);
            runner.Frames(250);
            Assert.Empty(vxSceneManager.GetScenes().OfType<EndGameDialog>());
            Assert.Equal(height, level.ScoreHandler.Height);
            Assert.Equal(time, level.ScoreHandler.Time);
            runner.LeaveRun();
        }

        [Fact]
        public void AchievementsUnlockWhenTheirCountersReachTheGoal()
        {
            var level = runner.StartRun(2);
            // Targets start 30000 to the side, and each pass moves 1000 further along Y so the
            // pairs stay apart.
            var far = level.LocalPlayerShip.Position + new Vector2(30000, 0);
            // Each pass, up to AchvmntCntMinesDestroyedMax, puts a missile on a mine and a raptor
            // missile on a gun platform 500 to the side, with two frames for the hits.
            for (int i = 0; i < LevelScreenBaseClass.AchvmntCntMinesDestroyedMax; i++)
            {
                var at = far + new Vector2(0, i * 1000);
                level.AddItem(EntityType.Mines, at);
                level.AddItem(EntityType.Missile, at);
                level.AddItem(EntityType.OrbitalGun, at + new Vector2(500, 0));
                level.AddItem(EntityType.RaptorMissile, at + new Vector2(500, 0));
                runner.Frames(2);
            }
            Assert.True(vxPlatform.Player.Achievements[Achievments.Destroy7Mines].Achieved);
            Assert.False(vxPlatform.Player.Achievements[Achievments.Destroy5OrbitalGuns].Achieved);

            // The gun platforms' toast counts the platforms against their goal.
            var toast = new AcvhievmentIncNotify(level, Achievments.Destroy5OrbitalGuns);
            // The toast is built directly for the gun platform achievement, and its private text
            // field is read by reflection.
            Assert.Equal("Gun Platforms Down : 7 of 10", typeof(AcvhievmentIncNotify).GetField("text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(toast));
            runner.LeaveRun();
        }
}
}
