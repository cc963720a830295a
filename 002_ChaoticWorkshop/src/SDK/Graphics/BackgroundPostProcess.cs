using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Graphics
{
    /// <summary>
    /// The first pass of a level: draws its theme's own decorations over the paper, behind the
    /// shadows and items.
    /// </summary>
    public class BackgroundPostProcess : ChaoticRenderPass
    {
        public override string RenderPass => "Background";

        public BackgroundPostProcess(vxRenderer Renderer, Effect shader)
            : base(Renderer, "Background Post Process", shader)
        {
        }

        public override void Apply()
        {
            base.Apply();

            SpriteBatch.Begin("RenderPass.Background", SpriteSortMode.Deferred, null, null, null, null, null, Renderer.Camera.View);
            CurrentLevel.LevelTheme.DrawTheme();
            SpriteBatch.End();
        }
    }
}
