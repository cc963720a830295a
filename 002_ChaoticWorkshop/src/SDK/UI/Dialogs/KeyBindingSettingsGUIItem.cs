/*
 * A clickable row that captures a keyboard binding. A click only sets IsWaitingForKey; while it is
 * set, Update scans the pressed keys for one pressed this frame, stores it unless it is Escape,
 * and stops waiting. Draw shows the icon, the action's name and, right-aligned, either the key or
 * a prompt.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using VerticesEngine;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.UI.Dialogs;
using VerticesEngine.UI.Themes;
using VerticesEngine.UI;

namespace ChaoticWorkshop.SDK.UI.Dialogs
{
    /// <summary>
    /// A row of the keyboard shortcuts list: the action's icon and name and its key. Clicking the
    /// row waits for the next key press, which becomes the binding (Escape keeps the old one).
    /// </summary>
    public class KeyBindingSettingsGUIItem : vxScrollPanelItem
    {
        public Keys KeyBinding { get; private set; }

        public bool IsWaitingForKey { get; private set; }

        readonly Rectangle iconSource;

        public KeyBindingSettingsGUIItem(vxEngine Engine, string text, Rectangle iconSource, Keys keyBinding)
            : base(Engine, text, Vector2.Zero)
        {
            this.iconSource = iconSource;
            KeyBinding = keyBinding;
            Height = vxLayout.GetScaledSize(72);
            // The key itself is read later in Update, not in this handler.
            Clicked += (sender, e) => IsWaitingForKey = true;
        }

        public override void Update()
        {
            base.Update();

            if (!IsWaitingForKey)
                return;

            foreach (var key in vxInput.KeyboardState.GetPressedKeys())
            {
                // Only presses new this frame count, so a key already held down when the row was
                // clicked is not taken.
                if (vxInput.IsNewKeyPress(key))
                {
                    // Escape cancels: the old binding stays, but waiting still ends.
                    if (key != Keys.Escape)
                        KeyBinding = key;
                    IsWaitingForKey = false;
                    // The first new key wins; other keys pressed in the same frame are ignored.
                    break;
                }
            }
        }

        public override void Draw()
        {
            Theme.SetState(this);
            SpriteBatch.Draw(DefaultTexture, Bounds, Theme.Background.Color * TransitionAlpha);

            // A square icon, the row's height minus top and bottom padding on each side.
            var icon = new Rectangle(Bounds.X + (int)Padding.X, Bounds.Y + (int)Padding.Y, Height - (int)Padding.Y * 2, Height - (int)Padding.Y * 2);
            SpriteBatch.Draw(vxGUITheme.SpriteSheet, icon, iconSource, Color.White * TransitionAlpha);

            var font = vxGUITheme.Fonts.Font;
            // Centres the name vertically by starting half a scaled line above the row's middle.
            var textPosition = new Vector2(icon.Right + Padding.X * 2, Bounds.Center.Y - font.LineSpacing * vxLayout.ScaleAvg / 2);
            SpriteBatch.DrawString(font, Text, textPosition, Theme.Text.Color * TransitionAlpha, 0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);

            string key = IsWaitingForKey ? "Press a key..." : KeyBinding.ToString();
            // Measured at the same scale as the drawn text, so the right alignment holds at any
            // layout scale.
            var keySize = font.MeasureString(key) * vxLayout.ScaleAvg;
            SpriteBatch.DrawString(font, key, new Vector2(Bounds.Right - keySize.X - Padding.X * 2, textPosition.Y), Theme.Text.Color * TransitionAlpha,
                0, Vector2.Zero, vxLayout.ScaleAvg, SpriteEffects.None, 1);
        }
    }
}
