// Stand-in for the VerticesEngine game engine: the debug console, where the registered [vxDebugMethod] commands are typed.
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Graphics;
using VerticesEngine.Input;

namespace VerticesEngine.Diagnostics
{
    /// <summary>
    /// The console: the tilde key opens and closes it; while open it takes the keyboard, typed
    /// characters (the window's TextInput) make the line, Backspace deletes, Enter runs the line
    /// through vxDebug.ExecuteCommand and Escape closes it. It shows the last lines of the log.
    /// </summary>
    public class vxDebugConsole
    {
        public bool IsOpen { get; private set; }
        /// <summary>The line being typed.</summary>
        public string Text { get; set; } = "";
        bool takesKeys, hooked;
        /// <summary>Last frame's keys as the console saw them (the scenes' are blank while it takes them).</summary>
        KeyboardState last;

        internal void Update()
        {
            var window = vxEngine.Instance?.Game?.Window;
            if (!hooked && window != null)
            {
                window.TextInput += (s, e) =>
                {
                    if (IsOpen && !char.IsControl(e.Character) && e.Character != '`' && e.Character != '~')
                        Text += e.Character;
                };
                hooked = true;
            }
            KeyboardState keys = vxInput.KeyboardState, previous = last;
            bool New(Keys key) => keys.IsKeyDown(key) && !previous.IsKeyDown(key);
            last = keys;
            if (New(Keys.OemTilde) || (IsOpen && New(Keys.Escape)))
            {
                IsOpen = !IsOpen && !New(Keys.Escape);
                Text = "";
            }
            else if (IsOpen && New(Keys.Back) && Text.Length > 0)
                Text = Text.Substring(0, Text.Length - 1);
            else if (IsOpen && New(Keys.Enter))
            {
                string line = Text;
                Text = "";
                try
                {
                    vxDebug.ExecuteCommand(line);
                }
                catch (Exception ex)
                {
                    vxConsole.WriteException(ex.InnerException ?? ex);
                }
            }
            // The scenes get no keys while it is open, nor those still held when it closed.
            takesKeys = IsOpen || (takesKeys && keys.GetPressedKeyCount() > 0);
            if (takesKeys)
                vxInput.TakeKeyboard();
        }

        internal void Draw()
        {
            if (!IsOpen)
                return;
            var font = vxInternalAssets.Fonts.ViewerFont;
            int height = vxScreen.Height / 3, lineCount = height / font.LineSpacing - 1;
            string[] lines;
            lock (vxConsole.Lines)
                lines = vxConsole.Lines.Skip(Math.Max(0, vxConsole.Lines.Count - lineCount)).SelectMany(l => l.Split('\n')).ToArray();
            lines = lines.Skip(Math.Max(0, lines.Length - lineCount)).ToArray();
            vxGraphics.SpriteBatch.Begin();
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, new Rectangle(0, 0, vxScreen.Width, height), Color.Black * 0.8f);
            for (int i = 0; i < lines.Length; i++)
                vxGraphics.SpriteBatch.DrawString(font, lines[i], new Vector2(8, i * font.LineSpacing), Color.LightGray);
            vxGraphics.SpriteBatch.DrawString(font, "> " + Text + "_", new Vector2(8, lineCount * font.LineSpacing), Color.White);
            vxGraphics.SpriteBatch.End();
        }
    }

    public static partial class vxDebug
    {
        public static vxDebugConsole Console { get; } = new vxDebugConsole();
    }
}
