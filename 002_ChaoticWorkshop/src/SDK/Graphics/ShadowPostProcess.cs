/*
 * Draws a shadow copy of every sandbox item with the pass's shader. Apply opens one sprite batch
 * and sets a world-view-projection offset. It has each item draw itself under this pass's name,
 * then closes the batch.
 */
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Graphics
{
    public class ShadowPostProcess : ChaoticRenderPass
    {
        public override string RenderPass => RenderingPass.Shadows.ToString();

        public ShadowPostProcess(vxRenderer Renderer, Effect shader)
            : base(Renderer, "Shadow Post Process", shader)
        {
        }

        public override void OnGraphicsRefresh()
        {
            base.OnGraphicsRefresh();
        }

        public override void Prepare()
        {
            base.Prepare();
        }

        public override void Apply()
        {
            base.Apply();
            SpriteBatch.Begin("RenderPass.Shadows", SpriteSortMode.Deferred, null, null, null, null, base.Effect, Renderer.Camera.View);
            // The translation of 5 in X and Y is applied before the view-projection, so each
            // shadow sits offset from its item.
            Parameters["WorldViewProjection"].SetValue(Matrix.CreateTranslation(new Vector3(5f, 5f, 0f)) * Renderer.Camera.ViewProjection);
            foreach (ChaoticBaseSandboxEntity sandboxItem in CurrentLevel.SandboxItems)
            {
                // Passing the pass name lets each item choose what it draws for the shadow pass.
                sandboxItem.Draw(Renderer.Camera, RenderPass);
            }
            SpriteBatch.End();
        }
    }
}
