// Stand-in for the VerticesEngine game engine: gameplay scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using VerticesEngine.Graphics;
using VerticesEngine.Input;
using VerticesEngine.Particles;
using VerticesEngine.Profile;

namespace VerticesEngine
{
    /// <summary>
    /// A scene with entities, cameras and a particle system. It pauses while a pausable scene
    /// loses the focus to a screen above it.
    /// </summary>
    public abstract partial class vxGameplaySceneBase : vxBaseScene
    {
        public vxStartGameMode SandboxStartGameType { get; protected set; }
        public string FilePath { get; protected set; }
        public bool IsPausable { get; set; } = true;
        public bool IsStartBackground { get; set; }
        public bool IsGUIVisible { get; set; } = true;
        public bool IsSceneDimmedOnCover { get; set; } = true;
        public float PauseAlpha { get; protected set; }
        public Color BackBufferClearColor { get; set; } = Color.Black;
        public List<vxCamera> Cameras { get; } = new List<vxCamera>();
        public List<vxGameObject> Entities { get; } = new List<vxGameObject>();
        public vxParticleSystem ParticleSystem { get; private set; }
        public vxIPlayerProfile PlayerProfile => vxPlatform.Player;
        public bool IsPaused => IsPausable && otherScreenHasFocus;

        protected vxGameplaySceneBase(vxStartGameMode startGameMode, string filePath)
        {
            SandboxStartGameType = startGameMode;
            FilePath = filePath;
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        public override void LoadContent()
        {
            base.LoadContent();
            InitialiseCameras();
            ParticleSystem = new vxParticleSystem(this);
        }

        public virtual void InitialiseCameras() { }

        internal void AddEntity(vxGameObject entity) => Entities.Add(entity);
        internal void RemoveEntity(vxGameObject entity) => Entities.Remove(entity);

        public override void Update()
        {
            PauseAlpha = IsPaused && IsSceneDimmedOnCover ? Math.Min(PauseAlpha + 1f / 32, 1) : Math.Max(PauseAlpha - 1f / 32, 0);
            if (!IsPaused)
                UpdateScene();
            base.Update();
        }

        /// <summary>One frame of the running scene: entities, particles and cameras.</summary>
        public virtual void UpdateScene()
        {
            foreach (var entity in Entities.ToArray())
                if (!entity.IsDisposed && entity.IsEnabled)
                    entity.UpdateInternal();
            foreach (var entity in Entities.ToArray())
                if (entity.IsMarkedForDisposal)
                    entity.Dispose();
            foreach (var camera in Cameras)
                camera.Update();
        }

        protected override void HandleInput()
        {
            base.HandleInput();
            if (IsPausable && !IsStartBackground && (vxInput.IsNewKeyPress(Keys.Escape) || vxInput.IsNewButtonPressed(Buttons.Start)))
                ShowPauseScreen();
        }

        public virtual void ShowPauseScreen() { }

        public virtual void OnGraphicsRefresh() { }

        public virtual void DrawBackground()
        {
            vxGraphics.GraphicsDevice.Clear(BackBufferClearColor);
        }

        /// <summary>Draws the entities through each camera.</summary>
        public virtual void DrawScene() { }

        public override void Draw()
        {
            var pipeline = vxRenderPipeline.Instance;
            pipeline.BeginScene();
            DrawBackground();
            foreach (var camera in Cameras)
                pipeline.ApplyPasses(camera);
            DrawScene();
            pipeline.EndScene();
            if (PauseAlpha > 0)
            {
                vxGraphics.SpriteBatch.Begin();
                vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, vxGraphics.GraphicsDevice.Viewport.Bounds, Color.Black * 0.5f * PauseAlpha);
                vxGraphics.SpriteBatch.End();
            }
            if (IsGUIVisible)
                base.Draw();
        }

        public override void UnloadContent()
        {
            foreach (var entity in Entities.ToArray())
                entity.Dispose();
            Entities.Clear();
            vxObjectPool.Instance.Release(this);
            base.UnloadContent();
        }
    }

    /// <summary>A 2D gameplay scene: a physics world, a 2D camera and its entities.</summary>
    public partial class vxGameplayScene2D : vxGameplaySceneBase
    {
        public World PhysicsSimulation { get; } = new World(new Vector2(0, 9.81f));

        public vxGameplayScene2D(vxStartGameMode startGameMode = vxStartGameMode.WhenPossible, string filePath = "")
            : base(startGameMode, filePath) { }

        public override void InitialiseCameras()
        {
            Cameras.Add(new vxCamera2D(vxGraphics.GraphicsDevice.Viewport));
            base.InitialiseCameras();
        }

        public override void UpdateScene()
        {
            PhysicsSimulation.Step(Math.Min(vxTime.DeltaTime, 1f / 30));
            base.UpdateScene();
        }

        public override void DrawScene()
        {
            foreach (var camera in Cameras)
            {
                vxGraphics.GraphicsDevice.Viewport = camera.Viewport;
                vxGraphics.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend,
                    null, null, null, null, camera.View);
                foreach (var entity in Entities.ToArray())
                    if (entity is vxEntity2D e && e.IsEnabled && !e.IsDisposed)
                        e.Draw(camera, vxRenderPipeline.Passes.Main);
                vxGraphics.SpriteBatch.End();
            }
            base.DrawScene();
        }
    }
}
