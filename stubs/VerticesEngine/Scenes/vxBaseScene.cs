// Stand-in for the VerticesEngine game engine: the base of every screen and scene.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Graphics;
using VerticesEngine.UI;

namespace VerticesEngine.UI
{
    public enum ScreenState { TransitioningOn, Active, TransitioningOff, Hidden }
}

namespace VerticesEngine
{

    /// <summary>
    /// A screen on the scene manager's stack, with transitions on and off, a GUI manager and the
    /// load, update and draw calls.
    /// </summary>
    public abstract partial class vxBaseScene
    {
        public bool IsPopup { get; set; }
        /// <summary>When false the scene stays drawn under a screen that covers it.</summary>
        public bool HideIfCovered { get; set; } = true;
        public TimeSpan TransitionOnTime { get; set; } = TimeSpan.FromSeconds(0.25);
        public TimeSpan TransitionOffTime { get; set; } = TimeSpan.FromSeconds(0.25);
        public float TransitionPosition { get; protected set; } = 1;
        public float TransitionAlpha => 1f - TransitionPosition;
        public ScreenState ScreenState { get; protected set; } = ScreenState.TransitioningOn;
        public bool IsExiting { get; protected internal set; }
        public bool IsActive => !otherScreenHasFocus && (ScreenState == ScreenState.TransitioningOn || ScreenState == ScreenState.Active);
        public PlayerIndex? ControllingPlayer { get; internal set; }
        public bool IsContentLoaded { get; internal set; }
        public vxGUIManager UIManager { get; protected set; } = new vxGUIManager();

        protected bool otherScreenHasFocus;
        protected bool coveredByOtherScreen;
        private bool isFirstUpdate = true;

        public static Viewport Viewport => vxGraphics.GraphicsDevice.Viewport;
        public GraphicsDevice GraphicsDevice => vxGraphics.GraphicsDevice;
        public vxSpriteBatch SpriteBatch => vxGraphics.SpriteBatch;
        public vxEngine Engine => vxEngine.Instance;
        public Microsoft.Xna.Framework.Content.ContentManager SceneContent => vxEngine.Instance.Game.Content;

        public virtual void LoadContent() { }

        public virtual void UnloadContent()
        {
            UIManager.Clear();
        }

        internal void UpdateScreen(bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;
            this.coveredByOtherScreen = coveredByOtherScreen;
            if (IsExiting)
            {
                ScreenState = ScreenState.TransitioningOff;
                if (!UpdateTransition(TransitionOffTime, 1))
                    vxSceneManager.RemoveScene(this);
            }
            else if (coveredByOtherScreen)
            {
                ScreenState = UpdateTransition(TransitionOffTime, 1) ? ScreenState.TransitioningOff : HideIfCovered ? ScreenState.Hidden : ScreenState.Active;
            }
            else
            {
                ScreenState = UpdateTransition(TransitionOnTime, -1) ? ScreenState.TransitioningOn : ScreenState.Active;
            }
            if (isFirstUpdate)
            {
                isFirstUpdate = false;
                OnFirstUpdate();
            }
            Update();
        }

        bool UpdateTransition(TimeSpan time, int direction)
        {
            float delta = time == TimeSpan.Zero ? 1 : (float)(vxTime.DeltaTime / time.TotalSeconds);
            TransitionPosition += delta * direction;
            if ((direction < 0 && TransitionPosition <= 0) || (direction > 0 && TransitionPosition >= 1))
            {
                TransitionPosition = MathHelper.Clamp(TransitionPosition, 0, 1);
                return false;
            }
            return true;
        }

        protected virtual void OnFirstUpdate() { }

        /// <summary>Called every frame while the scene is on the stack.</summary>
        public virtual void Update()
        {
            UIManager.Update();
        }

        internal void HandleInputInternal() => HandleInput();

        /// <summary>Called for the top scene that has the focus.</summary>
        protected virtual void HandleInput() { }

        public virtual void Draw()
        {
            UIManager.Draw();
        }

        /// <summary>Starts the transition off; the scene is removed once it ends.</summary>
        public virtual void ExitScreen()
        {
            if (TransitionOffTime == TimeSpan.Zero)
                vxSceneManager.RemoveScene(this);
            else
                IsExiting = true;
        }

        public int GetScaledSize(float size) => vxLayout.GetScaledSize(size);

        public void PlaySound(object emitter, object key, float volume = 1, float pitch = 0) => Audio.vxAudioManager.PlaySound(emitter, key, volume, pitch);
    }
}
