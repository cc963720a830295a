// Stand-in for the VerticesEngine game engine: mouse, touch, keyboard and game pad input.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using VerticesEngine.Graphics;

namespace VerticesEngine.Input
{
    public enum InputType { FreeCursor, Mouse, KeyBoard, Controller, Touch }
    public enum MouseButtons { LeftButton, MiddleButton, RightButton }

    /// <summary>
    /// This frame's and last frame's input. The "main input" is the left mouse button or a touch;
    /// the cursor is the mouse (or touch) position in screen pixels.
    /// </summary>
    public static class vxInput
    {
        public static KeyboardState KeyboardState { get; private set; }
        public static KeyboardState PreviousKeyboardState { get; private set; }
        public static MouseState MouseState { get; private set; }
        public static MouseState PreviousMouseState { get; private set; }
        public static GamePadState GamePadState { get; private set; }
        public static GamePadState PreviousGamePadState { get; private set; }
        public static TouchCollection TouchCollection { get; private set; }
        public static InputType InputType { get; set; } = InputType.FreeCursor;

        /// <summary>True where no window events arrive (tests); the scenes then keep the focus.</summary>
        public static bool IsHeadless { get; set; }

        /// <summary>While set, read in place of the keyboard or mouse (input handed in where no device gives it: tests).</summary>
        public static KeyboardState? KeyboardInput { get; set; }
        public static MouseState? MouseInput { get; set; }

        public static bool IsCursorVisible { get; set; } = true;
        public static Texture2D CursorSprite { get; set; }
        public static Texture2D CursorSpriteClicked { get; set; }
        public static Texture2D CursorControllerSprite { get; set; }
        public static Texture2D CursorControllerSpriteClicked { get; set; }
        public static float CursorSpriteScale { get; set; } = 1;
        public static Color CursorSpriteColour { get; set; } = Color.White;

        static Vector2 cursor;
        public static Vector2 Cursor
        {
            get => cursor;
            set => cursor = value;
        }
        public static Vector2 PreviousCursor { get; private set; }
        public static Vector2 DragDistance => Cursor - dragStart;
        static Vector2 dragStart;

        public static void Update(bool isActive = true)
        {
            PreviousKeyboardState = KeyboardState;
            PreviousMouseState = MouseState;
            PreviousGamePadState = GamePadState;
            PreviousCursor = Cursor;
            KeyboardState = KeyboardInput ?? (isActive ? Keyboard.GetState() : new KeyboardState());
            MouseState = MouseInput ?? (isActive ? Mouse.GetState() : new MouseState(MouseState.X, MouseState.Y, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
            GamePadState = GamePad.GetState(PlayerIndex.One);
            TouchCollection = TouchPanel.GetState();
            if (TouchCollection.Count > 0)
                cursor = TouchCollection[0].Position;
            else if (MouseState.X != PreviousMouseState.X || MouseState.Y != PreviousMouseState.Y || InputType != InputType.Controller)
                cursor = new Vector2(MouseState.X, MouseState.Y);
            if (IsNewMainInputDown())
                dragStart = Cursor;
        }

        /// <summary>Leaves this frame's keyboard to one taker (the debug console): the rest see no keys.</summary>
        internal static void TakeKeyboard() => KeyboardState = new KeyboardState();

        public static bool IsKeyDown(Keys key) => KeyboardState.IsKeyDown(key);
        public static bool IsNewKeyPress(Keys key) => KeyboardState.IsKeyDown(key) && !PreviousKeyboardState.IsKeyDown(key);
        public static bool IsNewKeyRelease(Keys key) => !KeyboardState.IsKeyDown(key) && PreviousKeyboardState.IsKeyDown(key);
        public static bool IsButtonPressed(Buttons button) => GamePadState.IsButtonDown(button);
        public static bool IsNewButtonPressed(Buttons button) => GamePadState.IsButtonDown(button) && !PreviousGamePadState.IsButtonDown(button);

        static ButtonState Button(MouseState state, MouseButtons button) =>
            button == MouseButtons.LeftButton ? state.LeftButton : button == MouseButtons.RightButton ? state.RightButton : state.MiddleButton;

        public static bool IsNewMouseButtonPress(MouseButtons button) => Button(MouseState, button) == ButtonState.Pressed && Button(PreviousMouseState, button) == ButtonState.Released;
        public static bool IsNewMouseButtonRelease(MouseButtons button) => Button(MouseState, button) == ButtonState.Released && Button(PreviousMouseState, button) == ButtonState.Pressed;

        static bool IsTouchDown => TouchCollection.Count > 0 && (TouchCollection[0].State == TouchLocationState.Pressed || TouchCollection[0].State == TouchLocationState.Moved);
        public static bool IsNewTouchPressed() => TouchCollection.Count > 0 && TouchCollection[0].State == TouchLocationState.Pressed;
        public static bool IsTouchReleased() => TouchCollection.Count > 0 && TouchCollection[0].State == TouchLocationState.Released;

        public static bool IsMainInputDown() => MouseState.LeftButton == ButtonState.Pressed || IsTouchDown;
        public static bool IsMainInputUp() => !IsMainInputDown();
        public static bool IsNewMainInputDown() => IsNewMouseButtonPress(MouseButtons.LeftButton) || IsNewTouchPressed();
        public static bool IsNewMainInputUp() => IsNewMouseButtonRelease(MouseButtons.LeftButton) || IsTouchReleased();

        public static bool IsNewMainNavLeft() => IsNewKeyPress(Keys.Left) || IsNewKeyPress(Keys.A) || IsNewButtonPressed(Buttons.DPadLeft);
        public static bool IsNewMainNavRight() => IsNewKeyPress(Keys.Right) || IsNewKeyPress(Keys.D) || IsNewButtonPressed(Buttons.DPadRight);
        public static bool IsNewMainNavUp() => IsNewKeyPress(Keys.Up) || IsNewButtonPressed(Buttons.DPadUp);
        public static bool IsNewMainNavDown() => IsNewKeyPress(Keys.Down) || IsNewButtonPressed(Buttons.DPadDown);

        public static bool IsNewMenuSelect() => IsNewKeyPress(Keys.Enter) || IsNewKeyPress(Keys.Space) || IsNewButtonPressed(Buttons.A);
        public static bool IsNewMenuCancel() => IsNewKeyPress(Keys.Escape) || IsNewButtonPressed(Buttons.B) || IsNewButtonPressed(Buttons.Back);

        /// <summary>Draws the cursor sprite where one is set and the cursor is visible; without its art the system cursor stands in.</summary>
        public static void DrawCursor()
        {
            var sprite = IsMainInputDown() ? CursorSpriteClicked ?? CursorSprite : CursorSprite;
            if (!IsCursorVisible || sprite == null || vxInternalAssets.IsPlaceholder(sprite))
                return;
            vxGraphics.SpriteBatch.Begin();
            vxGraphics.SpriteBatch.Draw(sprite, Cursor, null, CursorSpriteColour, 0, sprite.Bounds.Size.ToVector2() / 2, CursorSpriteScale, SpriteEffects.None, 0);
            vxGraphics.SpriteBatch.End();
        }
    }
}

namespace VerticesEngine.Input.Events
{
    public class PlayerIndexEventArgs : EventArgs
    {
        public PlayerIndex PlayerIndex { get; }
        public PlayerIndexEventArgs(PlayerIndex playerIndex) { PlayerIndex = playerIndex; }
    }
}

namespace VerticesEngine.Input
{
    /// <summary>The device's accelerometer; a desktop has none, so it reads still.</summary>
    public static class Accelerometer
    {
        public static bool IsSupported { get; private set; }
        public static void Initialize() => IsSupported = false;
    }
}
