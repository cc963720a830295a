/*
 * Plays the sandbox editor as a player would: opening it from the main menu, placing items from
 * the toolbox, editing them by keys and toolbar buttons, test-running the machine, and saving and
 * reopening levels. Tool finds a toolbar button by its tooltip. Place opens the toolbox, scrolls
 * the wanted item into view, arms it, clicks it onto the paper and returns the newest item. Centre
 * is the viewport's centre, which in a new sandbox lies at world zero. Each test starts and ends
 * at the main menu, and the saved files it makes stay in the data folder.
 */
using System.IO;
using System.Linq;
using ChaoticWorkshop.BaseGame;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI.Controls;
using ChaoticWorkshop.SDK.UI.Dialogs;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.UI;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Menus;
using VerticesEngine.UI.MessageBoxs;
using Xunit;

namespace ChaoticWorkshop.Tests
{
    /// <summary>Main menu → Sandbox: the level editor, as a player builds, tests, saves and opens a machine.</summary>
    [Collection("game")]
    public class SandboxTests
    {
        readonly GameRunner runner;

        public SandboxTests(GameRunner runner)
        {
            this.runner = runner;
            runner.BackToMainMenu();
        }

        /// <summary>
        /// First throws if no toolbar item has that tooltip, which fails the test.
        /// </summary>
        vxGUIControlBaseClass Tool(ChaoticBaseLevelScene level, string tip) => level.EditorToolbar.ToolbarItems.First(b => b.ToolTip == tip);

        /// <summary>Picks the item in the toolbox sheet and clicks it onto the paper at the screen point.</summary>
        ChaoticBaseSandboxEntity Place(ChaoticBaseLevelScene level, string key, Vector2 at)
        {
            Tool(level, "Add Item").Select();
            runner.Frames(40);
            var panel = level.UIManager.Items.OfType<ItemSandboxSheet>().Single().ItemPanel;
            var button = panel.Items.OfType<ItemSandboxButton>().First(b => b.ItemType == key);
            // Scrolls the panel to the button's unscrolled position so the button lies in the
            // visible area; one frame lays the panel out before the button's bounds are clicked.
            panel.OnPanelScroll(button.OriginalPosition.Y);
            runner.Frames(1);
            runner.Click(button.Bounds.Center.ToVector2());
            runner.Frames(40);
            runner.Click(at);
            // The placed item is the last one in SandboxItems.
            return level.SandboxItems.Last();
        }

        /// <summary>
        /// In a new sandbox this point maps to world zero: a ball placed here has Position zero.
        /// </summary>
        static Vector2 Centre(ChaoticBaseLevelScene level) => level.ActiveCamera.Viewport.Bounds.Center.ToVector2();

        [Fact]
        public void SandboxOpensTheEditorWithItsTutorialOnce()
        {
            // Forced on so this test sees the tutorial; opening the sandbox clears it.
            ChaoticProfile.PlayerProfile.ShowSandboxTutorial = true;
            runner.Top<MainMenuBaseScreen>().MenuEntries.First(e => e.Text == "Sandbox").Select();
            Assert.True(runner.RunUntil(() => runner.Top<SandboxTutorialScreen>() != null));
            var level = runner.Top<ChaoticBaseLevelScene>();
            // Opened from the menu, the sandbox starts blank and in editing, with eighteen toolbar
            // items.
            Assert.Equal(vxStartGameMode.Blank, level.GamePlayType);
            Assert.Equal(SimulationStatus.Editing, level.SimulationStatus);
            Assert.Equal(18, level.EditorToolbar.ToolbarItems.Count);
            Assert.False(ChaoticProfile.PlayerProfile.ShowSandboxTutorial);

            // The slides come from the tutorial file; the arrows step through them.
            var tutorial = runner.Top<SandboxTutorialScreen>();
            // Eleven slides are read from the tutorial file.
            Assert.Equal(11, tutorial.Slides.Count);
            tutorial.NextSlide_Clicked(null, null);
            runner.Frames(5);
            Assert.Equal(1, runner.Top<SandboxTutorialScreen>().SlideIndex);
            runner.Top<SandboxTutorialScreen>().OnCancel(PlayerIndex.One);
            // Thirty frames let the tutorial finish closing before the check that it is gone.
            runner.Frames(30);
            Assert.Null(runner.Top<SandboxTutorialScreen>());
            runner.QuitToMainMenu();
        }

        [Fact]
        public void ToolboxListsTheItemsByGroupWithBoltLocks()
        {
            var level = runner.OpenSandbox();
            var panel = level.UIManager.Items.OfType<ItemSandboxSheet>().Single().ItemPanel;
            var buttons = panel.Items.OfType<ItemSandboxButton>().ToList();
            // One button for each registered definition not hidden from the sandbox UI.
            Assert.Equal(vxEntityRegister.EntityDefinitions.Values.Count(d => !d.HideFromSandboxUI), buttons.Count);
            var groups = panel.Items.OfType<ItemListSplitter>().Select(s => s.Text).ToList();
            Assert.Contains("Balls and Boxes", groups);
            Assert.Contains("Science", groups);

            // The groups that need more bolts than the profile has are locked and blocked.
            Assert.All(buttons, b => Assert.Equal(ItemSandboxButton.GetStarsNeededForGroup(level.ItemGroupTypeRegister[b.ItemType]) > ChaoticProfile.StarCount, b.ForceDisable));
            Assert.True(buttons.Single(b => b.ItemType == "Ball_Baseball").IsEnabled);
            Assert.Equal(12, ItemSandboxButton.GetStarsNeededForGroup("Electrical"));
            // Each group splitter has a matching blocker control.
            Assert.Equal(groups.Count, level.UIManager.Items.OfType<ItemListSplitterBlocker>().Count());
            runner.QuitToMainMenu();
        }

        [Fact]
        public void PlayerPlacesMovesRotatesMirrorsAndDeletesItemsWithUndo()
        {
            var level = runner.OpenSandbox();
            var centre = Centre(level);
            var ball = Place(level, "Ball_Baseball", centre);
            Assert.Equal(Vector2.Zero, ball.Position);

            // Drag it, then undo and redo the move with Ctrl+Z / Ctrl+Y.
            runner.Drag(centre, centre + new Vector2(70, 0));
            Assert.Same(ball, level.SelectedItem);
            Assert.True(ball.Position.X > 50);
            var moved = ball.Position;
            // Undo and redo treat the drag as one command: back to zero, then to the same moved
            // point.
            runner.Press(Keys.LeftControl, Keys.Z);
            Assert.Equal(Vector2.Zero, ball.Position);
            runner.Press(Keys.LeftControl, Keys.Y);
            Assert.Equal(moved, ball.Position);

            // R turns dragging into rotating; M back to moving.
            var at = level.ActiveCamera.ConvertWorldToScreen(FarseerPhysics.ConvertUnits.ToSimUnits(ball.Position));
            runner.Press(Keys.R);
            Assert.Equal(SelectionMode.Rotate, level.SelectionMode);
            // In rotate mode a vertical drag turns the item instead of moving it.
            runner.Drag(at, at + new Vector2(0, 200));
            Assert.NotEqual(0, ball.Rotation);
            runner.Press(Keys.M);
            Assert.Equal(SelectionMode.Pan, level.SelectionMode);

            // F mirrors the selected item, S and Z toggle snap and the zoom window, T the toolbox.
            var direction = ball.ItemDirection;
            runner.Press(Keys.F);
            Assert.NotEqual(direction, ball.ItemDirection);
            // The zoom toggle is found by its sprite-sheet cell; its state is read first because
            // the test only checks that it flips.
            var zoom = level.UIManager.Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 792 && b.MainSpriteSheetLocation.Y == 504);
            bool zoomOn = zoom.ToggleState;
            runner.Press(Keys.S);
            runner.Press(Keys.Z);
            // Snap starts off, so one S turns it on.
            Assert.Equal(SnapMode.On, level.SnapMode);
            Assert.NotEqual(zoomOn, zoom.ToggleState);
            runner.Press(Keys.T);
            Assert.Equal(ToolboxStatus.Open, level.ToolboxStatus);
            // The second T toggles the toolbox closed again.
            runner.Press(Keys.T);

            // Delete removes the selected item through an undoable command.
            level.OnItemUnSelected();
            runner.Click(at);
            runner.Press(Keys.Delete);
            Assert.Empty(level.SandboxItems);
            // Undo brings the item back and Redo deletes it again, this time through the toolbar.
            Tool(level, "Undo").Select();
            Assert.Single(level.SandboxItems);
            Tool(level, "Redo").Select();
            Assert.Empty(level.SandboxItems);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void SelectingAnItemFillsThePropertiesTabWhoseValuesEditIt()
        {
            var level = runner.OpenSandbox();
            var crate = Place(level, "Crate_Wooden", Centre(level));
            // Deselects the crate so that the click, with the Properties tab open, is what selects
            // it and fills the tab.
            level.OnItemUnSelected();
            Tool(level, "Properties").Select();
            runner.Click(Centre(level));
            Assert.Same(crate, level.SelectedItem);
            // The row is found by its label; Single fails if the tab lists it twice or not at all.
            var row = level.PropertiesControl.Items.OfType<vxPropertyGroup>().SelectMany(g => g.Items).Single(r => r.Text == "Is a Soln Item");
            // Forty frames let the tab open before its control's bounds are used.
            runner.Frames(40);
            bool solution = crate.IsSolutionItem;
            runner.Click(row.PropertyControl.Bounds.Center.ToVector2());
            // Clicking the row's control toggles the crate's flag and keeps the crate selected.
            Assert.NotEqual(solution, crate.IsSolutionItem);
            Assert.Same(crate, level.SelectedItem);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void NewLevelsAreSavedUnderTheNamesTheyAreGivenAndOpenWithTheirOwnItems()
        {
            var level = runner.OpenSandbox();
            Place(level, "Ball_Baseball", Centre(level));
            // Cancel in the Save As box leaves the level unsaved.
            runner.Press(Keys.LeftControl, Keys.S);
            runner.Top<vxDialogBase>().CancelButton.Select();
            runner.Frames(20);
            Assert.Equal("", level.FileName);
            runner.SaveNew("first");

            // New asks for confirmation and then brings a fresh level scene, so the test waits for
            // a different active one.
            Tool(level, "New").Select();
            runner.Top<vxMessageBox>().OKButton.Select();
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticBaseLevelScene>() is ChaoticBaseLevelScene l && l != level && l.IsActive));
            level = runner.Top<ChaoticBaseLevelScene>();
            Place(level, "Crate_Wooden", Centre(level));
            runner.SaveNew("second");
            // Save As asks again, and keeps the level under the new name too.
            Tool(level, "Save As").Select();
            // Save As renames the current level, so FileName becomes "third".
            runner.SaveAs("third");
            Assert.Equal("third", level.FileName);

            runner.Press(Keys.LeftControl, Keys.O);
            var open = runner.Top<vxSandboxFileDialog>();
            // Subset requires the three saved names to be in the list, which may also hold files
            // from other tests.
            Assert.Subset(open.ScrollPanel.Items.Select(i => i.Text).ToHashSet(), new[] { "first", "second", "third" }.ToHashSet());
            open.ScrollPanel.Items.First(i => i.Text == "first").Select();
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticBaseLevelScene>() is ChaoticBaseLevelScene l && l != level && l.IsActive));
            runner.Frames(5);
            // Only the baseball was in "first"; the crate went into the level saved as "second"
            // and "third".
            Assert.Equal(new[] { "Ball_Baseball" }, runner.Top<ChaoticBaseLevelScene>().SandboxItems.Select(i => i.ItemType));
            runner.QuitToMainMenu();
        }

        [Fact]
        public void ToolbarButtonsDoWhatTheirHandlersDo()
        {
            var level = runner.OpenSandbox();
            var crate = Place(level, "Crate_Wooden", Centre(level));
            // Clicking the crate at the centre selects it for the toolbar actions.
            runner.Click(Centre(level));
            Assert.Same(crate, level.SelectedItem);

            var direction = crate.ItemDirection;
            Tool(level, "Mirror Item").Select();
            Assert.NotEqual(direction, crate.ItemDirection);
            // Move or Rotate switches from the default pan mode to rotate.
            Tool(level, "Move or Rotate").Select();
            Assert.Equal(SelectionMode.Rotate, level.SelectionMode);
            Tool(level, "Snap").Select();
            Assert.Equal(SnapMode.On, level.SnapMode);
            // Properties toggles the tab: open, then closed.
            Tool(level, "Properties").Select();
            Assert.True(level.PropertiesTabPage.IsOpen);
            Tool(level, "Properties").Select();
            Assert.False(level.PropertiesTabPage.IsOpen);
            Tool(level, "Delete Item").Select();
            Assert.Empty(level.SandboxItems);
            Tool(level, "Undo").Select();
            Assert.Single(level.SandboxItems);

            Tool(level, "Add Level Criteria").Select();
            // Add Level Criteria puts a criteria entity into the level as a sandbox item.
            Assert.Contains(level.SandboxItems, i => i.ItemType == "LevelCriteriaEntity");

            Tool(level, "Level Settings").Select();
            Assert.NotNull(runner.Top<LevelPropertiesEditorDialog>());
            // The dialogs are closed directly; twenty frames let them finish exiting.
            runner.Top<LevelPropertiesEditorDialog>().ExitScreen();
            Tool(level, "Level Info").Select();
            Assert.NotNull(runner.Top<LevelPropertiesDialog>());
            runner.Top<LevelPropertiesDialog>().ExitScreen();
            runner.Frames(20);

            // Share stays off on the unsaved level, though the toolbox has closed after a placement, and asks to upload the level once it has been saved.
            var share = level.UIManager.Items.First(b => b.ToolTip == "Share Level");
            Assert.False(share.IsEnabled);
            runner.SaveNew("toolbar");
            // Saving enables Share; selecting it opens the upload dialog.
            Assert.True(share.IsEnabled);
            share.Select();
            Assert.NotNull(runner.Top<UploadBlueprintDialog>());
            runner.Top<UploadBlueprintDialog>().ExitScreen();
            runner.Frames(20);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void TestModeRunsTheMachineAndEndTestPutsItBack()
        {
            var level = runner.OpenSandbox();
            var centre = Centre(level);
            var ball = Place(level, "Ball_Baseball", centre);
            // The crate goes 150 pixels below the ball, in its fall path.
            var crate = Place(level, "Crate_Wooden", centre + new Vector2(0, 150));
            var crateAt = crate.Position;

            // A solution item leaves the paper during a test, unless the solution test mode is on.
            ball.IsSolutionItem = true;
            Tool(level, "Test Level").Select();
            // Testing takes the solution item off the paper, so its position leaves zero.
            Assert.NotEqual(Vector2.Zero, ball.Position);
            runner.Frames(40);
            runner.Click(level.UIManager.Items.First(b => b.ToolTip == "End Test").Bounds.Center.ToVector2());
            // Ending a test asks for confirmation; afterwards the ball is back at zero.
            runner.Top<vxMessageBox>().OKButton.Select();
            runner.Frames(30);
            Assert.Equal(Vector2.Zero, ball.Position);
            // With solution test mode on, solution items stay on the paper during a test.
            Tool(level, "Solution Test Mode").Select();

            Tool(level, "Test Level").Select();
            // In this mode the test starts stopped, with the ball locked, until the run button is
            // clicked.
            Assert.Equal(SimulationStatus.Stopped, level.SimulationStatus);
            Assert.True(ball.IsLocked);
            runner.Frames(40);
            var run = level.UIManager.Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 144 && b.MainSpriteSheetLocation.Y == 360);
            runner.Click(run.Bounds.Center.ToVector2());
            Assert.Equal(SimulationStatus.Running, level.SimulationStatus);
            runner.Frames(60);

            // The ball falls onto the crate and rests on it.
            Assert.True(ball.Position.Y > 50);
            Assert.True(ball.Position.Y < crateAt.Y);
            Assert.Equal(crateAt, crate.Position);

            var endTest = level.UIManager.Items.First(b => b.ToolTip == "End Test");
            runner.Frames(30);
            runner.Click(endTest.Bounds.Center.ToVector2());
            runner.Top<vxMessageBox>().OKButton.Select();
            runner.Frames(5);
            // Ending the test returns to editing and restores the ball's position and unlocked
            // state.
            Assert.Equal(SimulationStatus.Editing, level.SimulationStatus);
            Assert.Equal(Vector2.Zero, ball.Position);
            Assert.False(ball.IsLocked);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void SaveAndOpenKeepTheItemsAndTheLevelProperties()
        {
            var level = runner.OpenSandbox();
            var centre = Centre(level);
            Place(level, "Ball_Baseball", centre + new Vector2(-100, 0));
            var crate = Place(level, "Crate_Wooden", centre + new Vector2(100, 50));
            // Flipping the crate makes ItemDirection part of what the save must keep.
            crate.OnDirectionFlip();
            Tool(level, "Add Level Criteria").Select();

            // Level settings: title, then the item counts and the mode's criteria.
            Tool(level, "Level Settings").Select();
            var settings = runner.Top<LevelPropertiesEditorDialog>();
            // The first textbox of the settings dialog holds the title.
            settings.InternalGUIManager.Items.OfType<vxTextbox>().First().Text = "Ball Drop";
            // Column 864 opens the item count dialog; column 936 opens the criteria dialog.
            settings.InternalGUIManager.Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 864).Select();
            var counts = runner.Top<LevelItemCountDialog>();
            // Zero All sets every allowed count to zero; the baseball is then set to 2 in code, so
            // the save must keep 2 for the ball and 0 for the crate.
            counts.InternalGUIManager.Items.OfType<vxButtonControl>().First(b => b.Text == "Zero All").Select();
            counts.OKButton.Select();
            runner.Frames(20);
            Assert.Equal(0, level.ItemRegister["Ball_Baseball"].TotalAllowed);
            level.ItemRegister["Ball_Baseball"].TotalAllowed = 2;
            settings.InternalGUIManager.Items.OfType<vxButtonImageControl>().First(b => b.MainSpriteSheetLocation.X == 936).Select();
            var criteria = runner.Top<ChaoticGameModeCriteriaDialog>();
            var spinner = criteria.InternalGUIManager.Items.OfType<vxSpinnerControl>().First();
            // The first spinner's value reaches the sandbox file as Star3.
            spinner.Value = 5;
            criteria.OKButton.Select();
            runner.Frames(20);
            settings.OKButton.Select();
            runner.Frames(20);
            Assert.Equal("Ball Drop", level.Title);
            Assert.Equal(5, level.SandBoxFile.Star3);

            runner.SaveNew("ball drop");
            var file = Path.Combine(runner.DataRoot, "Sandbox", "ball drop.sbx");
            // A saved .sbx file is a zip of exactly three entries: the preview image and two XML
            // files.
            using (var zip = System.IO.Compression.ZipFile.OpenRead(file))
                Assert.Equal(new[] { "img.png", "info.xml", "level.xml" }, zip.Entries.Select(e => e.Name).OrderBy(n => n));
            // Items are recorded as type, position and direction tuples, which compare by value.
            var saved = level.SandboxItems.Select(i => (i.ItemType, i.Position, i.ItemDirection)).ToList();

            runner.Press(Keys.LeftControl, Keys.O);
            var open = runner.Top<vxSandboxFileDialog>();
            open.ScrollPanel.Items.First(i => i.Text == level.FileName).Select();
            // Opening builds a new scene, so the test waits for a different, active one.
            Assert.True(runner.RunUntil(() => runner.Top<ChaoticBaseLevelScene>() is ChaoticBaseLevelScene l && l != level && l.IsActive));
            runner.Frames(5);
            var opened = runner.Top<ChaoticBaseLevelScene>();
            // The reopened level is again a blank-mode sandbox, with items, title, Star3 and
            // allowed counts as saved.
            Assert.Equal(vxStartGameMode.Blank, opened.GamePlayType);
            Assert.Equal(saved, opened.SandboxItems.Select(i => (i.ItemType, i.Position, i.ItemDirection)).ToList());
            Assert.Equal("Ball Drop", opened.Title);
            Assert.Equal(5, opened.SandBoxFile.Star3);
            Assert.Equal(2, opened.ItemRegister["Ball_Baseball"].TotalAllowed);
            Assert.Equal(0, opened.ItemRegister["Crate_Wooden"].TotalAllowed);
            runner.QuitToMainMenu();
        }

        [Fact]
        public void PauseResumesShowsTutorialsAndSettingsAndQuits()
        {
            var level = runner.OpenSandbox();
            runner.Press(Keys.Escape);
            var pause = runner.Top<PauseScreen>();
            // The names only give the count of five; the test then picks entries by index: 0 is
            // Resume, 2 Tutorials, 3 Settings.
            Assert.Equal(new[] { "Resume", "Level Select", "Tutorials", "Settings", "Quit" }.Length, pause.MenuEntries.Count);
            pause.MenuEntries[0].Select();
            runner.Frames(30);
            // Resume closes the pause menu.
            Assert.Null(runner.Top<PauseScreen>());

            runner.Press(Keys.Escape);
            runner.Top<PauseScreen>().MenuEntries[2].Select();
            var tutorials = runner.Top<TutorialSelectScreen>();
            tutorials.MenuEntries.First(e => e.Text == "Sandbox Tutorial").Select();
            Assert.Equal(0, runner.Top<SandboxTutorialScreen>().SlideIndex);
            runner.Top<SandboxTutorialScreen>().OnCancel(PlayerIndex.One);
            // Cancelling the tutorial and then its list returns to the pause menu, whose Settings
            // entry is used next.
            tutorials.OnCancel(PlayerIndex.One);
            runner.Frames(20);

            runner.Top<PauseScreen>().MenuEntries[3].Select();
            Assert.NotNull(runner.Top<vxSettingsMenuScreen>());
            runner.Top<vxSettingsMenuScreen>().OnCancel(PlayerIndex.One);
            runner.Frames(20);
            runner.Top<PauseScreen>().OnCancel(PlayerIndex.One);
            runner.Frames(20);
            runner.QuitToMainMenu();
            // Quitting leaves no pause menu behind on the main menu.
            Assert.Null(runner.Top<PauseScreen>());
        }
    }
}
