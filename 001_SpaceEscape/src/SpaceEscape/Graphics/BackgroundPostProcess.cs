/*
 * Draws the sky behind a level into a temporary render target. It blends two colour pairs and a
 * space image by the level's current altitude. It also writes the resulting clear colour back to
 * the level, so that state is shared with the scene. Prepare does nothing; all work happens in
 * Apply.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine;
using VerticesEngine.Graphics;

namespace SpaceEscape.Graphics
{
    public class BackgroundPostProcess : vxRenderPass, vxIRenderPass
    {
        public LevelScreenBaseClass CurrentLevel { get; private set; }

        public override string RenderPass
        {
            get { return "Background"; }
        }

        public RenderTarget2D AlbedoPass;

        public BackgroundPostProcess(vxRenderPipeline Renderer) : base(Renderer, "Sky Render Pass", vxInternalAssets.Shaders.MainShader)
        {
            PresentationParameters pp = vxGraphics.GraphicsDevice.PresentationParameters;
            AlbedoPass = new RenderTarget2D(vxGraphics.GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, false, pp.BackBufferFormat, pp.DepthStencilFormat);

        }

        public void Prepare(vxCamera camera)
        {

        }

        public void Apply(vxCamera camera)
        {
            // This cast throws if the current scene is not a LevelScreenBaseClass.
            CurrentLevel = (LevelScreenBaseClass)vxEngine.Instance.CurrentScene;

            // Apply swaps in a fresh temp target from the pipeline each frame, replacing the one
            // the constructor created.
            AlbedoPass = Renderer.GetNewTempTarget("Albedo Pass");
            vxGraphics.GraphicsDevice.SetRenderTarget(AlbedoPass);

            // Both factors grow with altitude. At 40000 BlueSkyReject is 0.5 and DarkSkyReject is
            // -0.1. At 100000 they are 1.25 and 0.5, so the sky has passed its Higher colour and
            // the space image shows through.
            float BlueSkyReject = CurrentLevel.GetAltitude() / 80000;
            float DarkSkyReject = -0.5f + (CurrentLevel.GetAltitude() / 100000);
            Color imagcolor = Color.Lerp(CurrentLevel.ColorPairs[CurrentLevel.skyindex].Lower, CurrentLevel.ColorPairs[CurrentLevel.skyindex].Higher, BlueSkyReject);
            // The clear colour darkens toward black by the same factor that moves the sky tint
            // from Lower to Higher.
            CurrentLevel.BackBufferClearColor = Color.Lerp(CurrentLevel.ColorPairs[CurrentLevel.skyindex].Higher, Color.Black, BlueSkyReject);

            vxGraphics.GraphicsDevice.Clear(CurrentLevel.BackBufferClearColor);

            vxGraphics.SpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null);

            // The space image is drawn first, at half of DarkSkyReject's strength. The sky strip
            // is then drawn over it with the complementary weight (1 - DarkSkyReject). Deferred
            // sorting keeps this call order.
            vxGraphics.SpriteBatch.Draw(CurrentLevel.SpaceBackground, vxGraphics.GraphicsDevice.Viewport.Bounds, Color.White * DarkSkyReject * 0.5f);

            vxGraphics.SpriteBatch.Draw(vxGraphics.MainSpriteSheet, vxGraphics.GraphicsDevice.Viewport.Bounds, CurrentLevel.BackgroundRect, imagcolor * (1 - DarkSkyReject), 0, Vector2.Zero, SpriteEffects.None, 1);

            vxGraphics.SpriteBatch.End();
        }
    }
}
