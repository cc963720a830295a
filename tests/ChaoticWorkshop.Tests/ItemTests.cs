/*
 * Drives the sandbox's items through the shared running game. Each test builds a level with Scen,
 * places items by key or by type at world points, links some with wires or joints, runs test mode
 * for a number of frames, and checks positions, velocities, physical states, power and score. All
 * tests share one GameRunner through the "game" collection, so they run one after another against
 * the same live game and advance it with Frames and RunUntil. Several tests call Stop and then
 * check that placed items are back where they started and that spawned ones are gone before a
 * second run.
 */
using System;
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Commands;
using ChaoticWorkshop.SDK.Entities;
using FarseerPhysics;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Dynamics.Joints;
using Microsoft.Xna.Framework;
using VerticesEngine;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>The sandbox's items, placed in a level as a player does and run in test mode.</summary>
    [Collection("game")]
    public class ItemTests
    {
        /// <summary>
        /// The shared GameRunner fixture, passed in by xUnit because the class is in the "game"
        /// collection. Game state carries over from one test to the next, so each test ends by
        /// disposing its Scen.
        /// </summary>
        readonly GameRunner runner;

        public ItemTests(GameRunner runner) => this.runner = runner;

        /// <summary>A floor of three steel platforms, its top at y = 134.</summary>
        static void Floor(Scen s)
        {
            // Three platforms at x = -192, 0 and 192, all at y = 150, which is where the summary's
            // floor top of 134 comes from.
            for (int x = -192; x <= 192; x += 192)
                s.Add<Cnstrctn_Stlpltfrm_0_192>(x, 150);
        }

        [Fact]
        public void EveryRegisteredItemIsInTheToolboxPlacesWithItsSpriteAndRuns()
        {
            using var s = new Scen(runner);
            Floor(s);
            // Hidden definitions are skipped because the toolbox check below asks for an enabled
            // button for each key.
            var keys = vxEntityRegister.EntityDefinitions.Values.Where(d => !d.HideFromSandboxUI).Select(d => d.Key).ToList();
            // Requiring more than 100 keys keeps the loop from passing with an empty or nearly
            // empty register.
            Assert.True(keys.Count > 100);
            foreach (var key in keys)
            {
                Assert.Contains(s.Toolbox, b => b.ItemType == key && b.IsEnabled);
                // Every key is dropped at the same point (0, 60) above the floor. The Undo at the
                // end of each pass removes it, so items never pile up there.
                var item = s.Add(key, 0, 60);
                Assert.Equal(key, item.ItemType);
                Assert.True(item.UsesSpriteSheet, key);
                Assert.Equal(vxEntityRegister.EntityDefinitions[key].SpriteSheetInfo.Source, item.MainSourceRectangle);
                // The physics body must refer back to the item that owns it.
                Assert.Same(item, item.PhysicCollider.UserData);
                // Eight frames of test mode are enough to show that the item runs. Stop then ends
                // the run so that Undo works on the edit-mode add.
                s.Run(8);
                s.Stop();
                s.Level.CommandManager.Undo();
                // One frame lets the undone add take effect before SandboxItems is checked.
                runner.Frames(1);
                Assert.DoesNotContain(item, s.Level.SandboxItems);
            }
        }

        [Fact]
        public void DeletedCartsDuctsAndFieldsTakeTheirOtherBodiesWithThem()
        {
            using var s = new Scen(runner);
            // Baseline taken before any item is added. After all four deletes the count must come
            // back to it, so any extra bodies these items made must be removed with them.
            int bodies = s.Level.PhysicsSimulation.BodyList.Count;
            foreach (var key in new[] { "Vehicle_Cart", "Cnstrctn_Duct_90", "Cnstrctn_Duct_Striaght", "Sci_AntiGravField" })
                s.Level.CommandManager.Add(new cmdOnItemDelete(s.Level, s.Add(key, 0, 60)));
            // One frame applies the queued delete commands.
            runner.Frames(1);
            Assert.Equal(bodies, s.Level.PhysicsSimulation.BodyList.Count);
            Assert.Empty(s.Level.SandboxItems.OfType<Cnstrctn_Duct_Edge>());
        }

        [Fact]
        public void PlainBodiesFallCollideAndRestOnStaticParts()
        {
            using var s = new Scen(runner);
            // The centre platform goes in through the toolbox path and the other two directly. The
            // NotNull check confirms that the toolbox path produced an item.
            var floor = s.AddFromToolbox("Cnstrctn_Stlpltfrm_0_192", 0, 150);
            Assert.NotNull(floor);
            s.Add<Cnstrctn_Stlpltfrm_0_192>(-192, 150);
            s.Add<Cnstrctn_Stlpltfrm_0_192>(192, 150);
            var crate = s.Add<Crate_Metal>(0, 40);
            var ball = s.Add<Ball_Baseball>(0, -60);
            var plank = s.Add<Cnstrctn_Plank_Wood128>(-200, 60);
            var domino = s.Add<Misc_Domino>(200, 60);
            var bodies = new ChaoticBaseSandboxEntity[] { crate, ball, plank, domino };
            // Positions are captured before the run so the final assertion can compare them
            // exactly after Stop.
            var starts = bodies.Select(i => i.Position).ToArray();
            // Mirroring a slanted platform mirrors its outline.
            foreach (var slope in new ChaoticBaseSandboxEntity[] { s.Add<Cnstrctn_Stlpltfrm_45>(420, 60), s.Add<Cnstrctn_Wdnpltfrm_45>(620, 60) })
            {
                // The local function reads fixture 0 again on each call, and ToArray takes a copy,
                // so the first outline is not changed by the flip.
                Vector2[] Outline() => ((PolygonShape)slope.PhysicCollider.FixtureList[0].Shape).Vertices.ToArray();
                var outline = Outline();
                slope.OnDirectionFlip();
                // Each vertex (x, y) must become (-x, y). For example, (10, -5) becomes (-10, -5),
                // a mirror about the body's vertical axis.
                Assert.Equal(outline.Select(v => new Vector2(-v.X, v.Y)), Outline());
            }

            // 150 frames give the bodies time to fall, bounce and settle.
            s.Run(150);
            // The crate (64 high) lands on the floor, the baseball on the crate, the plank (128 high) and the domino on the floor.
            Assert.InRange(crate.Position.Y, 100, 104);
            // The crate's centre at about 102 is 32 below the floor top of 134, which puts its top
            // near 70. The baseball's centre is expected between 40 and 70, resting on it.
            Assert.InRange(ball.Position.Y, 40, 70);
            Assert.InRange(ball.Position.X, -32, 32);
            // The plank's centre is at 134 - 128 / 2 = 70, compared to zero decimal places.
            Assert.Equal(70, plank.Position.Y, 0);
            Assert.InRange(domino.Position.Y, 60, 134);
            foreach (var item in bodies)
                Assert.True(Math.Abs(item.PhysicCollider.LinearVelocity.Y) < 0.1f, item.ItemType + " still falls");
            // The static floor platform must stay within 2 units of where it was placed.
            Assert.True((floor.Position - new Vector2(0, 150)).Length() < 2);

            // Stopping the run puts every item back where it was placed.
            s.Stop();
            Assert.Equal(starts, bodies.Select(i => i.Position).ToArray());
        }

        [Fact]
        public void ExplosivesGoOffPushBreakChainAndScore()
        {
            using var s = new Scen(runner);
            Floor(s);
            var grenade = s.Add<Exp_Grenade>(0, 100);
            var crate = s.Add<Crate_Wooden>(70, 100);
            var ball = s.Add<Ball_Baseball>(-60, 110);
            var barrel = s.Add<Exp_RedBarrel>(140, 90);
            var far = s.Add<Crate_Wooden>(-400, 100);

            // For the first 100 frames the grenade must still be whole and nothing may have
            // scored.
            s.Run(100);
            Assert.Equal(ItemPhysicalState.Normal, grenade.ItemPhysicalState);
            Assert.Equal(0, s.Level.DestructionCriteria.CurrentScore);
            // The grenade's timer runs out after 300 updates of test mode.
            Assert.True(runner.RunUntil(() => grenade.ItemPhysicalState == ItemPhysicalState.Broken, 300));
            // The blast pushes the ball away from the grenade.
            Assert.True(ball.PhysicCollider.LinearVelocity.X < -10);
            // Ten more frames let the blast reach the crate and set off the barrel.
            runner.Frames(10);
            Assert.Equal(ItemPhysicalState.Broken, crate.ItemPhysicalState);
            Assert.Contains(s.Level.AddedParticles, p => p is Crate_Wooden_Broken);
            Assert.Equal(ItemPhysicalState.Broken, barrel.ItemPhysicalState);
            // The crate at x = -400 is too far from the grenade to break.
            Assert.Equal(ItemPhysicalState.Normal, far.ItemPhysicalState);
            // The grenade, the crate it broke and the barrel it set off score 50 each.
            Assert.Equal(150, s.Level.DestructionCriteria.CurrentScore);
        }

        [Fact]
        public void AWireClickedOnTheItemItWasDroppedOnStaysUnlinkedAndTheLevelUnloads()
        {
            // An explicit block, so the Scen is disposed before the assertion below checks that
            // disposing took the game back to the main menu.
            using (var s = new Scen(runner))
            {
                var button = s.Add<Elctrcl_Switch>(0, 100);
                var wire = s.Add<Joints_ElectCnctn>(0, 100);
                // The wire was placed on the switch's own position, and the click lands on that
                // same point.
                s.Click(button.Position);
                Assert.False(wire.IsJointValid);
            }
            Assert.NotNull(runner.Top<MainMenuBaseScreen>());
        }

        [Fact]
        public void SwitchPowersWhatItsWiresReach()
        {
            using var s = new Scen(runner);
            Floor(s);
            var button = s.Add<Elctrcl_Switch>(-150, 100);
            var motor = s.Add<Elctrcl_Motor>(100, 100);
            var toaster = s.Add<Misc_Toaster>(250, 100);
            var unwired = s.Add<Misc_Toaster>(-300, 100);
            // Link returns the wire, which is kept so it can be deleted later.
            var wire = s.Link<Joints_ElectCnctn>(button, motor);
            s.Link<Joints_ElectCnctn>(button, toaster);
            Assert.True(wire.IsJointValid);
            Assert.Contains(motor, button.ConnectedElectricalItems);
            Assert.Contains(toaster, button.ConnectedElectricalItems);

            // With no ball on the switch yet, the motor must stay off.
            s.Run(30);
            Assert.False(motor.IsOn);
            // A ball dropped on the switch turns it on, and the power reaches the motor and the toaster.
            s.Stop();
            // The ball is added after Stop, so the next run starts from the placed layout with the
            // ball above the switch at x = -150.
            s.Add<Ball_Baseball>(-150, -40);
            s.Run(60);
            Assert.True(button.IsOn);
            Assert.True(motor.IsOn);
            // The motor's wheel must spin at 5, compared to two decimal places.
            Assert.Equal(5f, motor.Wheel.PhysicCollider.AngularVelocity, 2);
            Assert.True(toaster.IsOn);
            Assert.False(unwired.IsOn);
            // Up to 120 more frames for the powered toaster to make two toasts.
            Assert.True(runner.RunUntil(() => s.Level.SandboxItems.OfType<Misc_Toast>().Count() == 2, 120));

            s.Stop();
            // Stop turns the switch off again and removes the toasts made during the run.
            Assert.False(button.IsOn);
            Assert.Empty(s.Level.SandboxItems.OfType<Misc_Toast>());

            // Deleting the motor's wire leaves the toaster's wire in place.
            s.Level.CommandManager.Add(new cmdOnItemDelete(s.Level, wire));
            // Test mode runs again with only the toaster's wire left. The switch is pressed again
            // only through the ball, which is still in the level.
            s.Run(60);
            Assert.True(toaster.IsOn);
            Assert.False(motor.IsOn);
        }

        [Fact]
        public void JointsHoldTheBodiesTheyArePlacedOn()
        {
            using var s = new Scen(runner);
            var beam = s.Add<Cnstrctn_Stlpltfrm_0_192>(-200, -150);
            var hanging = s.Add<Ball_BowlingBall>(-50, -150);
            var rope = s.Link<Joints_Rope>(beam, hanging);
            var beam2 = s.Add<Cnstrctn_Stlpltfrm_0_192>(200, -150);
            var released = s.Add<Ball_BowlingBall>(350, -150);
            var release = s.Link<Joints_TimeRelease>(beam2, released);
            Assert.True(rope.IsJointValid);
            Assert.IsType<RopeJoint>(rope.Joint);
            // Measured before any frame runs: (-50, -150) - (-200, -150) has length 150. The time
            // release's pair, at 200 and 350, is the same 150 apart, so the same length serves
            // both checks.
            var length = (hanging.Position - beam.Position).Length();

            // One frame starts test mode before RunUntil polls the condition.
            s.Run(1);
            // The rope swings the ball below the beam, at most its length away.
            Assert.True(runner.RunUntil(() => hanging.Position.Y > beam.Position.Y + 100, 120));
            // Allows 4 units of stretch beyond the rope's starting length.
            Assert.True((hanging.Position - beam.Position).Length() < length + 4);
            Assert.True((released.Position - beam2.Position).Length() < length + 4);
            // The time release lets go after three seconds, and its ball falls.
            Assert.True(release.Joint.Enabled);
            // Waits up to 240 frames for the joint to switch itself off.
            Assert.True(runner.RunUntil(() => !release.Joint.Enabled, 240));
            // The freed ball must fall past y = 100, which is 250 below where it hung.
            Assert.True(runner.RunUntil(() => released.Position.Y > 100, 120));
            Assert.True((hanging.Position - beam.Position).Length() < length + 4);
        }

        [Fact]
        public void LaunchersFireTheirProjectilesWhenPowered()
        {
            using var s = new Scen(runner);
            Floor(s);
            var button = s.Add<Elctrcl_Switch>(-250, 100);
            var gun = s.Add<Prjtl_TnsBllGn>(-100, 0);
            var cannon = s.Add<Prjtl_CupcakeCannon>(-100, -150);
            s.Link<Joints_ElectCnctn>(button, gun);
            s.Link<Joints_ElectCnctn>(button, cannon);
            // The ball above the switch presses it and powers both launchers.
            s.Add<Ball_Baseball>(-250, -40);

            s.Run(90);
            Assert.True(gun.IsOn);
            var balls = s.Level.SandboxItems.OfType<Ball_TennisBall>().ToList();
            Assert.NotEmpty(balls);
            // At least one tennis ball must be more than 60 to the right of the gun, so it was
            // fired that way.
            Assert.Contains(balls, b => b.Position.X > gun.Position.X + 60);
            // Cupcakes are checked in AddedParticles rather than SandboxItems, and only live ones
            // count.
            var cupcakes = s.Level.AddedParticles.OfType<Prjtl_Cupcakes>().Where(c => c.IsAlive).ToList();
            Assert.NotEmpty(cupcakes);
            Assert.Contains(cupcakes, c => c.Position.X > cannon.Position.X + 40);

            // The crossbow's arrow flies off the bow.
            s.Stop();
            // Stop removes the tennis balls fired during the run.
            Assert.Empty(s.Level.SandboxItems.OfType<Ball_TennisBall>());
            var bow = s.Add<Prjtl_CrossBow>(-100, 60);
            s.Link<Joints_ElectCnctn>(button, bow, new Vector2(-200, -100));
            s.Run(30);
            // Single makes the test fail unless exactly one arrow was fired.
            var arrow = s.Level.AddedParticles.OfType<Prjtl_CrossBowArrow>().Single();
            Assert.True(arrow.Position.X > bow.Position.X + 100);
        }

        [Fact]
        public void PigCannonLaunchPadAndWallSwitchActWhileTheRunGoes()
        {
            using var s = new Scen(runner);
            Floor(s);
            var button = s.Add<Elctrcl_Switch>(-250, 100);
            var cannon = s.Add<Prjtl_PigCannon>(-100, 102);
            s.Link<Joints_ElectCnctn>(button, cannon, new Vector2(-180, -100));
            s.Add<Ball_Baseball>(-250, -40);
            s.Add<Env_LnchPd_Trgr>(60, 118);
            var launched = s.Add<Ball_Baseball>(60, -100);
            var wall = s.Add<Elctrcl_WallSwitch>(220, 110);
            var toaster = s.Add<Misc_Toaster>(-300, -150);
            s.Link<Joints_ElectCnctn>(wall, toaster, new Vector2(0, -200));
            s.Add<Ball_Baseball>(220, -100);

            // One frame starts test mode before RunUntil polls.
            s.Run(1);
            // The pad throws the ball that lands on it back above where it fell from.
            Assert.True(runner.RunUntil(() => launched.Position.Y < -150, 90));
            // The powered cannon fires its pig; the ball that hits the wall switch turns the toaster on.
            runner.Frames(30);
            // The pig is counted among SandboxItems and must land more than 40 to the right of the
            // cannon.
            Assert.Contains(s.Level.SandboxItems.OfType<Ball_LilPiggy>(), p => p.Position.X > cannon.Position.X + 40);
            Assert.True(toaster.IsOn);
        }

        [Fact]
        public void LaserHeatsTheDynamiteWickWhichBurnsDownAndSetsItOff()
        {
            using var s = new Scen(runner);
            Floor(s);
            var button = s.Add<Elctrcl_Switch>(-300, 100);
            var laser = s.Add<Sci_Laser>(-150, 66);
            s.Link<Joints_ElectCnctn>(button, laser, new Vector2(-220, -100));
            var dynamite = s.Add<Exp_Dynamite>(100, 102);
            // The wick is never added by the test, so exactly one must exist as its own item once
            // the dynamite is placed.
            var wick = s.Level.SandboxItems.OfType<Dynamite_Wick>().Single();
            s.Add<Ball_Baseball>(-300, -40);

            s.Run(30);
            Assert.True(laser.IsOn);
            // The beam passes over the stick and heats the wick until it is lit; the lit wick burns
            // down for five seconds, drawn with its spark, then the stick explodes.
            Assert.True(runner.RunUntil(() => wick.Temperature >= wick.MaxTemperature - 1, 400));
            // At that moment the stick must still be whole. Only after the burn-down does it
            // break, within 600 frames.
            Assert.Equal(ItemPhysicalState.Normal, dynamite.ItemPhysicalState);
            Assert.True(runner.RunUntil(() => dynamite.ItemPhysicalState == ItemPhysicalState.Broken, 600));
        }

        [Fact]
        public void FireScienceEnvironmentAndVehiclesDoTheirJobs()
        {
            using var s = new Scen(runner);
            Floor(s);
            var fire = s.Add<Fire_CampFire>(180, 95);
            var dynamite = s.Add<Exp_Dynamite>(180, -60);
            var hole = s.Add<Sci_BlckHl>(-100, -150);
            var swallowed = s.Add<Ball_Baseball>(-100, -250);
            var spring = s.Add<Env_Sprng>(60, 118);
            var bounced = s.Add<Ball_Baseball>(60, 40);
            var balloon = s.Add<Misc_Balloon>(280, 60);
            var spikes = s.Add<Envr_Spikes>(280, -200);
            var car = s.Add<Vehicle_RC>(-180, 95);
            // The remote is never added by the test, so exactly one must exist once the car is
            // placed.
            var remote = s.Level.SandboxItems.OfType<Vehicle_RC_Remote>().Single();
            // A crate 100 above the remote falls onto it and presses its button.
            s.Add<Crate_Metal>(remote.Position.X, remote.Position.Y - 100);
            var carStart = car.Position;

            s.Run(45);
            // The camp fire sets the dynamite off, the black hole swallows the ball that falls into it.
            Assert.Equal(ItemPhysicalState.Broken, dynamite.ItemPhysicalState);
            Assert.True(s.Level.DestructionCriteria.CurrentScore > 0);
            // The swallowed ball must end up outside the level's play area.
            Assert.False(s.Level.Border.PlayArea.Contains(swallowed.Position.ToPoint()), $"swallowed {swallowed.Position}");
            // The spring throws the ball that lands on it back up; the balloon rises until the spikes pop it.
            Assert.True(runner.RunUntil(() => bounced.Position.Y < -50, 60));
            Assert.True(runner.RunUntil(() => balloon.ItemPhysicalState == ItemPhysicalState.Broken, 120), $"balloon {balloon.Position}");
            // The balloon must pop above y = 0, so it rose from its start at 60 before meeting the
            // spikes.
            Assert.True(balloon.Position.Y < 0);
            // The crate on the remote's button switches the RC car on, and it drives off.
            Assert.True(car.IsOn);
            Assert.True(car.Position.X > carStart.X + 40, $"car {carStart} -> {car.Position}");
        }

        [Fact]
        public void GravityDirectionsSwitchedOnTogetherSetTheirAveragePull()
        {
            using var s = new Scen(runner);
            Floor(s);
            var button = s.Add<Elctrcl_Switch>(-250, 100);
            var first = s.Add<Sci_GravityDir>(0, -100);
            var second = s.Add<Sci_GravityDir>(150, -100);
            s.Link<Joints_ElectCnctn>(button, first, new Vector2(-150, -200));
            s.Link<Joints_ElectCnctn>(button, second, new Vector2(-100, -250));
            s.Add<Ball_Baseball>(-250, -40);

            s.Run(60);
            // Both gravity items must be on before gravity is checked.
            Assert.True(first.IsOn && second.IsOn);
            // Both point down, so together they pull down at the full 20.
            Assert.Equal(new Vector2(0, 20), s.Level.PhysicsSimulation.Gravity);
        }

        [Fact]
        public void WhiteHolePushesBodiesAway()
        {
            using var s = new Scen(runner);
            Floor(s);
            s.Add<Sci_WhtHl>(0, 100);
            var ball = s.Add<Ball_Baseball>(70, 110);
            var start = ball.Position;
            s.Run(60);
            // The ball starts 70 to the right of the white hole and must move more than 8 further
            // right within 60 frames.
            Assert.True(ball.Position.X > start.X + 8, $"ball {start} -> {ball.Position}");
        }
    }
}
