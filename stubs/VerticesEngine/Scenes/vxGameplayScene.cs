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
        public List<vxEntity> Entities { get; } = new List<vxEntity>();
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
            if (this is vxGameplayScene2D scene2D)
                scene2D.InitialiseSandbox();
            InitialiseCameras();
            ParticleSystem = new vxParticleSystem(this);
        }

        public virtual void InitialiseCameras() { }

        // Entities made or disposed while the scene updates join or leave its list once the update is over.
        bool isUpdatingScene;
        readonly List<vxEntity> entitiesToAdd = new List<vxEntity>();
        readonly List<vxEntity> entitiesToRemove = new List<vxEntity>();

        internal void AddEntity(vxEntity entity)
        {
            if (isUpdatingScene) entitiesToAdd.Add(entity);
            else Entities.Add(entity);
        }

        internal void RemoveEntity(vxEntity entity)
        {
            if (isUpdatingScene && !entitiesToAdd.Remove(entity)) entitiesToRemove.Add(entity);
            else Entities.Remove(entity);
        }

        public override void Update()
        {
            PauseAlpha = IsPaused && IsSceneDimmedOnCover ? Math.Min(PauseAlpha + 1f / 32, 1) : Math.Max(PauseAlpha - 1f / 32, 0);
            if (!IsPaused)
            {
                isUpdatingScene = true;
                try { UpdateScene(); }
                finally
                {
                    isUpdatingScene = false;
                    Entities.AddRange(entitiesToAdd.Where(e => !e.IsDisposed && !Entities.Contains(e)));
                    entitiesToAdd.Clear();
                    entitiesToRemove.ForEach(e => Entities.Remove(e));
                    entitiesToRemove.Clear();
                }
            }
            base.Update();
        }

        /// <summary>One frame of the running scene: entities, particles and cameras.</summary>
        public virtual void UpdateScene()
        {
            foreach (var entity in Entities.ToArray())
                if (!entity.IsDisposed && entity.IsEnabled)
                    entity.UpdateInternal();
            ParticleSystem.Update();
            foreach (var entity in Entities.OfType<vxEntity2D>())
                entity.PreviousVelocity = entity.Velocity;
            foreach (var entity in Entities.ToArray())
                if (entity.IsMarkedForDisposal)
                    entity.Dispose();
            foreach (var camera in Cameras)
                camera.Update();
        }

        protected override void HandleInput()
        {
            base.HandleInput();
            (this as vxGameplayScene2D)?.HandleInputBase();
            if (IsPausable && !IsStartBackground && (vxInput.IsNewKeyPress(Keys.Escape) || vxInput.IsNewButtonPressed(Buttons.Start)))
                ShowPauseScreen();
        }

        public virtual void ShowPauseScreen() { }

        public virtual void OnGraphicsRefresh() { }

        public virtual void DrawBackground()
        {
            vxGraphics.GraphicsDevice.Clear(BackBufferClearColor);
        }

        /// <summary>Draws on top of the render passes, once the entities are drawn.</summary>
        public virtual void DrawScene() { }

        /// <summary>Draws the entities through a camera; the renderer's main pass calls it.</summary>
        internal virtual void DrawEntities(vxCamera camera) { }

        public override void Draw()
        {
            var pipeline = vxRenderPipeline.Instance;
            pipeline.BeginScene(this);
            DrawBackground();
            (this as vxGameplayScene2D)?.PreDraw();
            foreach (var camera in Cameras)
            {
                pipeline.ApplyPasses(camera);
                camera.Renderer.ApplyPasses(camera);
            }
            DrawScene();
            pipeline.EndScene();
            if (PauseAlpha > 0)
            {
                vxGraphics.SpriteBatch.Begin();
                vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Blank, vxGraphics.GraphicsDevice.Viewport.Bounds, Color.Black * 0.5f * PauseAlpha);
                vxGraphics.SpriteBatch.End();
            }
            if (this is vxGameplayScene2D sandbox)
            {
                vxGraphics.SpriteBatch.Begin();
                sandbox.DrawGUIItems();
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
            ParticleSystem.Dispose();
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

        internal override void DrawEntities(vxCamera camera)
        {
            vxGraphics.GraphicsDevice.Viewport = camera.Viewport;
            vxGraphics.SpriteBatch.Begin(Microsoft.Xna.Framework.Graphics.SpriteSortMode.Deferred, Microsoft.Xna.Framework.Graphics.BlendState.AlphaBlend,
                null, null, null, null, camera.View);
            ParticleSystem.Draw(camera, vxEnumParticleLayer.BelowGameObjects);
            var entities = Entities.OfType<vxEntity2D>().Where(e => e.IsEnabled && !e.IsDisposed && e.IsVisible).ToArray();
            foreach (var e in entities)
                e.PreDraw(vxRenderPipeline.Passes.Main);
            foreach (var e in entities)
                e.Draw(camera, vxRenderPipeline.Passes.Main);
            foreach (var e in entities)
                e.PostDraw(vxRenderPipeline.Passes.Main);
            ParticleSystem.Draw(camera, vxEnumParticleLayer.OnGameObjects);
            vxGraphics.SpriteBatch.End();
        }
    }
}
