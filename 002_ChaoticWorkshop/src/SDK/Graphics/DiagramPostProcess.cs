/*
 * Draws the level's blueprint-style diagram view. Apply eases the fade toward RequestedFade and
 * jitters a sketch texture every 0.075 seconds. It then draws every sandbox item's diagram version
 * through the shader. After that it draws each criteria entity's tiled overlay and its label, each
 * in its own sprite batch.
 */
using ChaoticWorkshop.SDK.Entities;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace ChaoticWorkshop.SDK.Graphics
{
    public class DiagramPostProcess : ChaoticRenderPass
    {
        private float _fade;

        private Texture2D sketchTexture;

        /// <summary>
        /// Random offset sent to the shader; it is replaced each time timeToNextJitter runs out.
        /// </summary>
        private Vector2 sketchJitter;

        private float timeToNextJitter;

        public float Hue
        {
            set
            {
                Parameters["sliderHue"].SetValue(value);
            }
        }

        /// <summary>
        /// Target value that Fade eases toward in each Apply.
        /// </summary>
        public float RequestedFade = 1f;

        /// <summary>
        /// The setter also pushes the value to the shader's "fade" parameter, so assigning Fade
        /// updates the effect.
        /// </summary>
        public float Fade
        {
            get
            {
                return _fade;
            }
            set
            {
                _fade = value;
                Parameters["fade"].SetValue(value);
            }
        }

        public override string RenderPass => RenderingPass.Diagram.ToString();

        public DiagramPostProcess(vxRenderer Renderer, Effect shader)
            : base(Renderer, "Diagram Post Process", shader)
        {
            Fade = 1f;
            sketchTexture = vxEngine.Instance.Game.Content.Load<Texture2D>("Textures\\shaders\\sketch");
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
            // Smoothing moves the fade part of the way toward the target on each frame instead of
            // jumping to it.
            Fade = vxMathHelper.Smooth(_fade, RequestedFade, 3f);
            timeToNextJitter -= vxTime.ElapsedTime;
            if (timeToNextJitter <= 0f)
            {
                sketchJitter.X = (float)vxRandom.GetRandomValue();
                sketchJitter.Y = (float)vxRandom.GetRandomValue();
                // Adding the interval, rather than setting it, keeps the jitter rate steady even
                // when a frame overshoots.
                timeToNextJitter += 0.075f;
            }
            SpriteBatch.Begin("RenderPass.Diagram", SpriteSortMode.Deferred, null, null, null, null, base.Effect, Renderer.Camera.View);
            // Items are shifted by -0.5 in X and Y before the view-projection is applied.
            Parameters["WorldViewProjection"].SetValue(Matrix.CreateTranslation(new Vector3(-0.5f, -0.5f, 0f)) * Renderer.Camera.ViewProjection);
            Parameters["SketchTexture"].SetValue(sketchTexture);
            Parameters["jitter"].SetValue(sketchJitter);
            Parameters["paperSize"].SetValue(new Vector2(500f, 500f));
            for (int i = 0; i < CurrentLevel.SandboxItems.Count; i++)
            {
                CurrentLevel.SandboxItems[i].DrawDiagramVersion();
            }
            SpriteBatch.End();
            foreach (ILevelCriteriaEntity levelCriteria in CurrentLevel.LevelCriteriaList)
            {
                // Uses the point-wrap sampler so the overlay's source rectangle tiles the wrap
                // texture.
                vxGraphics.SpriteBatch.Begin("SceneDraw.DrawCriteriaWrap", SpriteSortMode.Deferred, null, SamplerState.PointWrap, null, null, null, Renderer.Camera.View);
                levelCriteria.DrawCriteriaWrapped();
                SpriteBatch.End();
                // Draws the label without the diagram shader, so the text keeps its plain colours.
                vxGraphics.SpriteBatch.Begin("SceneDraw.DrawCriteriaText", SpriteSortMode.Deferred, null, null, null, null, null, Renderer.Camera.View);
                levelCriteria.DrawCriteriaDescription();
                SpriteBatch.End();
            }
        }
    }
}
