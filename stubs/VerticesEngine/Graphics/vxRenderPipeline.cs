// Stand-in for the VerticesEngine game engine: the render pipeline and its passes.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VerticesEngine.Graphics
{
    public interface vxIRenderPass
    {
        void Prepare(vxCamera camera);
        void Apply(vxCamera camera);
    }

    /// <summary>A named pass of the pipeline with its effect.</summary>
    public abstract class vxRenderPass
    {
        public vxRenderPipeline Renderer { get; }
        public string Name { get; }
        public Effect Effect { get; protected set; }
        public virtual string RenderPass => Name;

        protected vxRenderPass(vxRenderPipeline renderer, string name, Effect effect)
        {
            Renderer = renderer;
            Name = name;
            Effect = effect;
        }
    }

    /// <summary>
    /// Draws a gameplay scene into its scene target: each pass may draw into a temporary target,
    /// which is then laid over the scene; the finished scene is shown and kept as BlurredScene.
    /// </summary>
    public class vxRenderPipeline
    {
        public static class Passes
        {
            public const string Main = "Main";
        }

        public static vxRenderPipeline Instance { get; internal set; }
        public List<vxRenderPass> RenderingPasses { get; } = new List<vxRenderPass>();
        public RenderTarget2D SceneTarget { get; private set; }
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

        internal void BeginScene()
        {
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
                if (!(pass is vxIRenderPass renderPass))
                    continue;
                renderPass.Prepare(camera);
                renderPass.Apply(camera);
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
