// Stand-in for the VerticesEngine game engine: the render pipeline and its passes.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VerticesEngine.Graphics
{
    public interface vxIRenderPass
    {
        void Prepare(vxCamera camera);
        void Apply(vxCamera camera);
    }

    /// <summary>
    /// A named pass of the pipeline with its effect. Passes of the older form override the
    /// parameterless Prepare and Apply; the renderer calls both forms.
    /// </summary>
    public abstract class vxRenderPass
    {
        public vxRenderer Renderer { get; }
        public string Name { get; }
        public Effect Effect { get; protected set; }
        public virtual string RenderPass => Name;
        public vxSpriteBatch SpriteBatch => vxGraphics.SpriteBatch;
        public vxEffectParameters Parameters { get; }

        protected vxRenderPass(vxRenderPipeline renderer, string name, Effect effect)
        {
            Renderer = (vxRenderer)renderer;
            Name = name;
            Effect = effect;
            Parameters = new vxEffectParameters(effect);
        }

        public virtual void Prepare() { }
        public virtual void Apply() { }
        public virtual void OnGraphicsRefresh() { }
    }

    /// <summary>An effect's parameters by name; a parameter the effect lacks (a placeholder effect) keeps its value here.</summary>
    public class vxEffectParameters
    {
        readonly Effect effect;
        readonly Dictionary<string, vxEffectParameter> parameters = new Dictionary<string, vxEffectParameter>();

        public vxEffectParameters(Effect effect) { this.effect = effect; }

        public vxEffectParameter this[string name] =>
            parameters.TryGetValue(name, out var p) ? p : parameters[name] = new vxEffectParameter(effect?.Parameters[name]);
    }

    public class vxEffectParameter
    {
        readonly EffectParameter parameter;
        public object Value { get; private set; }

        public vxEffectParameter(EffectParameter parameter) { this.parameter = parameter; }

        public void SetValue(float value) { Value = value; parameter?.SetValue(value); }
        public void SetValue(bool value) { Value = value; parameter?.SetValue(value); }
        public void SetValue(Vector2 value) { Value = value; parameter?.SetValue(value); }
        public void SetValue(Vector3 value) { Value = value; parameter?.SetValue(value); }
        public void SetValue(Vector4 value) { Value = value; parameter?.SetValue(value); }
        public void SetValue(Matrix value) { Value = value; parameter?.SetValue(value); }
        public void SetValue(Texture value) { Value = value; parameter?.SetValue(value); }
    }

    /// <summary>A camera's renderer: the pipeline with the camera it draws for.</summary>
    public class vxRenderer : vxRenderPipeline
    {
        vxCamera camera;

        /// <summary>The camera; the shared renderer draws for the current scene's first camera.</summary>
        public vxCamera Camera => camera ?? vxSceneManager.CurrentScene?.Cameras.FirstOrDefault();

        public vxRenderer(vxCamera camera = null)
        {
            this.camera = camera;
            if (camera != null)
                RenderingPasses.Add(new vxMainScenePass(this));
        }
    }

    /// <summary>A camera's first pass: the scene's entities and particles.</summary>
    class vxMainScenePass : vxRenderPass, vxIRenderPass
    {
        public vxMainScenePass(vxRenderer renderer) : base(renderer, vxRenderPipeline.Passes.Main, null) { }

        public void Prepare(vxCamera camera) { }

        public void Apply(vxCamera camera) => vxRenderPipeline.Scene?.DrawEntities(camera);
    }

    /// <summary>
    /// Draws a gameplay scene into its scene target: each pass may draw into a temporary target,
    /// which is then laid over the scene; the finished scene is shown and kept as BlurredScene.
    /// </summary>
    public class vxRenderPipeline
    {
        public static class Passes
        {
            /// <summary>The main pass, named as the games test it.</summary>
            public const string Main = "OpaquePass";
        }

        public static vxRenderPipeline Instance { get; internal set; }
        public List<vxRenderPass> RenderingPasses { get; } = new List<vxRenderPass>();
        /// <summary>The target a gameplay scene is drawn into this frame (shared by every renderer).</summary>
        public static RenderTarget2D SceneTarget { get; private set; }
        public Texture2D BlurredScene => SceneTarget ?? (Texture2D)vxInternalAssets.Textures.Blank;
        readonly Dictionary<string, RenderTarget2D> tempTargets = new Dictionary<string, RenderTarget2D>();

        GraphicsDevice Device => vxGraphics.GraphicsDevice;

        RenderTarget2D CreateTarget() => new RenderTarget2D(Device, vxScreen.Width, vxScreen.Height, false,
            SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

        /// <summary>A full-screen target kept under its name.</summary>
        public RenderTarget2D GetNewTempTarget(string name)
        {
            if (!tempTargets.TryGetValue(name, out var target) || target.Width != vxScreen.Width || target.Height != vxScreen.Height)
            {
                target?.Dispose();
                target = tempTargets[name] = CreateTarget();
            }
            return target;
        }

        /// <summary>The gameplay scene being drawn.</summary>
        internal static vxGameplaySceneBase Scene { get; private set; }

        internal void BeginScene(vxGameplaySceneBase scene)
        {
            Scene = scene;
            if (SceneTarget == null || SceneTarget.Width != vxScreen.Width || SceneTarget.Height != vxScreen.Height)
            {
                SceneTarget?.Dispose();
                SceneTarget = CreateTarget();
            }
            Device.SetRenderTarget(SceneTarget);
            Device.Clear(Color.Black);
        }

        internal void ApplyPasses(vxCamera camera)
        {
            foreach (var pass in RenderingPasses.ToArray())
            {
                if (pass is vxIRenderPass renderPass)
                {
                    renderPass.Prepare(camera);
                    renderPass.Apply(camera);
                }
                else
                {
                    pass.Prepare();
                    pass.Apply();
                }
                var targets = Device.GetRenderTargets();
                var drawn = targets.Length > 0 ? targets[0].RenderTarget as RenderTarget2D : null;
                if (drawn != SceneTarget)
                {
                    Device.SetRenderTarget(SceneTarget);
                    if (drawn != null)
                    {
                        vxGraphics.SpriteBatch.Begin();
                        vxGraphics.SpriteBatch.Draw(drawn, Vector2.Zero, Color.White);
                        vxGraphics.SpriteBatch.End();
                    }
                }
            }
        }

        internal void EndScene()
        {
            Device.SetRenderTarget(vxGraphics.FinalBackBuffer);
            Device.Viewport = new Viewport(0, 0, vxScreen.Width, vxScreen.Height);
            vxGraphics.SpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            vxGraphics.SpriteBatch.Draw(SceneTarget, Vector2.Zero, Color.White);
            vxGraphics.SpriteBatch.End();
        }
    }
}
