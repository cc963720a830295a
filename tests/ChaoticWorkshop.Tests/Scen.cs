using System;
using System.Collections.Generic;
using System.Linq;
using ChaoticWorkshop.SDK;
using ChaoticWorkshop.SDK.Commands;
using ChaoticWorkshop.SDK.Entities;
using ChaoticWorkshop.SDK.UI.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Input;
using VerticesEngine.UI.Controls;

namespace ChaoticWorkshop.Tests
{
    /// <summary>A sandbox level opened over the main menu, where items are placed, wired and run as a player does.</summary>
    public sealed class Scen : IDisposable
    {
        readonly GameRunner runner;
        public ChaoticBaseLevelScene Level { get; }

        public Scen(GameRunner runner)
        {
            this.runner = runner;
            ChaoticProfile.PlayerProfile.ShowSandboxTutorial = false;
            Level = new ChaoticBaseLevelScene(vxStartGameMode.Blank, "");
            vxSceneManager.AddScene(Level);
            runner.Frames(30);
            // Items are placed with the run stopped, as a player edits between test runs.
            if (Level.SimulationStatus == SimulationStatus.Running)
                Level.SimulationStatus = SimulationStatus.Stopped;
        }

        /// <summary>The toolbox buttons of the level's item sheet.</summary>
        public IEnumerable<ItemSandboxButton> Toolbox =>
            Level.UIManager.Items.OfType<ItemSandboxSheet>().SelectMany(s => s.ItemPanel.Items).OfType<ItemSandboxButton>();

        /// <summary>Opens the toolbox, clicks the item's button (scrolled into view), then clicks the board where it goes.</summary>
        public ChaoticBaseSandboxEntity AddFromToolbox(string key, float x, float y)
        {
            var before = Level.SandboxItems.ToList();
            var sheet = Level.UIManager.Items.OfType<ItemSandboxSheet>().First();
            var button = Toolbox.First(b => b.ItemType == key);
            if (Level.ToolboxStatus == ToolboxStatus.Closed)
                Level.ToggleToolbox();
            sheet.ItemPanel.OnPanelScroll(button.OriginalPosition.Y - sheet.ItemPanel.Height / 2);
            // The sheet slides down until it stands still.
            int top = int.MinValue;
            runner.RunUntil(() => { bool still = sheet.Bounds.Y == top; top = sheet.Bounds.Y; return still; });
            Press(button.Bounds.Center.ToVector2());
            var board = Screen(new Vector2(x, y));
            // The sheet slides away before the board is clicked.
            runner.RunUntil(() => !sheet.Bounds.Contains(board.ToPoint()));
            Press(board);
            return Level.SandboxItems.Except(before).FirstOrDefault(i => i.ItemType == key);
        }

        /// <summary>Places an item as a click on the board does once its toolbox button is chosen.</summary>
        public ChaoticBaseSandboxEntity Add(string key, float x, float y)
        {
            var command = new cmdOnNewItem(Level, key, new Vector2(x, y));
            Level.CommandManager.Add(command);
            runner.Frames(1);
            return Level.SandboxItems.First(i => i.Id == command.id);
        }

        public T Add<T>(float x, float y) where T : ChaoticBaseSandboxEntity => (T)Add(typeof(T).Name, x, y);

        /// <summary>Places a joint, then presses on the first item and releases on the second, as the player links them.</summary>
        public T Link<T>(ChaoticBaseSandboxEntity a, ChaoticBaseSandboxEntity b, Vector2? at = null) where T : ChaoticBaseJoint
        {
            var joint = Add<T>(at?.X ?? (a.Position.X + b.Position.X) / 2, at?.Y ?? (a.Position.Y + b.Position.Y) / 2 - 40);
            Mouse(a.Position, true); runner.Frames(1);
            Mouse(b.Position, true); runner.Frames(1);
            Mouse(b.Position, false); runner.Frames(2);
            return joint;
        }

        /// <summary>Clicks the board at a world point.</summary>
        public void Click(Vector2 world) => Press(Screen(world));

        Vector2 Screen(Vector2 world) => Level.ActiveCamera.ConvertWorldToScreen(FarseerPhysics.ConvertUnits.ToSimUnits(world));

        /// <summary>Moves the mouse to a screen point, presses and releases there.</summary>
        void Press(Vector2 screen)
        {
            MouseAt(screen, false); runner.Frames(1);
            MouseAt(screen, true); runner.Frames(1);
            MouseAt(screen, false); runner.Frames(2);
        }

        void Mouse(Vector2 world, bool down) => MouseAt(Screen(world), down);

        void MouseAt(Vector2 p, bool down)
        {
            vxInput.MouseInput = new MouseState((int)Math.Round(p.X), (int)Math.Round(p.Y), 0, down ? ButtonState.Pressed : ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        /// <summary>Starts test mode (when not running yet) and runs the frames.</summary>
        public void Run(int frames)
        {
            if (Level.SimulationStatus != SimulationStatus.Running)
                Level.SimulationStatus = SimulationStatus.Running;
            runner.Frames(frames);
        }

        /// <summary>Ends test mode: the items go back where they were placed.</summary>
        public void Stop()
        {
            Level.SimulationStatus = SimulationStatus.Stopped;
            runner.Frames(1);
        }

        public void Dispose()
        {
            vxInput.MouseInput = null;
            Level.ExitScreen();
            runner.RunUntil(() => !vxSceneManager.GetScenes().Contains(Level));
        }
    }
}
