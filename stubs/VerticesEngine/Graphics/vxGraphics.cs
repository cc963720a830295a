// Stand-in for the VerticesEngine game engine: the graphics device, sprite batch and screen.
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace VerticesEngine.Graphics
{
    /// <summary>
    /// The device, the shared sprite batch and the final back buffer: every frame is drawn into
    /// FinalBackBuffer, which is then shown, so a screenshot can be taken at any time.
    /// </summary>
    public static class vxGraphics
    {
        public static GraphicsDevice GraphicsDevice { get; private set; }
        public static vxSpriteBatch SpriteBatch { get; private set; }
        public static Texture2D MainSpriteSheet { get; set; }
        public static RenderTarget2D FinalBackBuffer { get; private set; }
        public static vxLineBatch LineBatch { get; private set; }
        public static Viewport FinalViewport => new Viewport(0, 0, FinalBackBuffer.Width, FinalBackBuffer.Height);

        internal static void Init(GraphicsDevice device)
        {
            GraphicsDevice = device;
            SpriteBatch = new vxSpriteBatch(device);
            LineBatch = new vxLineBatch(device);
            ResizeTargets();
        }

        internal static void ResizeTargets()
        {
            var pp = GraphicsDevice.PresentationParameters;
            if (FinalBackBuffer != null && FinalBackBuffer.Width == pp.BackBufferWidth && FinalBackBuffer.Height == pp.BackBufferHeight)
                return;
            FinalBackBuffer?.Dispose();
            FinalBackBuffer = new RenderTarget2D(GraphicsDevice, pp.BackBufferWidth, pp.BackBufferHeight, false,
                SurfaceFormat.Color, DepthFormat.Depth24, 0, RenderTargetUsage.PreserveContents);
        }

        internal static void BeginFrame()
        {
            ResizeTargets();
            GraphicsDevice.SetRenderTarget(FinalBackBuffer);
            GraphicsDevice.Clear(Color.Black);
        }

        internal static void EndFrame()
        {
            GraphicsDevice.SetRenderTarget(null);
            SpriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Opaque);
            SpriteBatch.Draw(FinalBackBuffer, Vector2.Zero, Color.White);
            SpriteBatch.End();
        }
    }

    /// <summary>The engine's sprite batch: MonoGame's, with the engine's extra overloads.</summary>
    public class vxSpriteBatch : SpriteBatch
    {
        public vxSpriteBatch(GraphicsDevice device) : base(device) { }

        /// <summary>Begins a named batch (the name only labels it).</summary>
        public void Begin(string name) => Begin();

        /// <summary>
        /// Begins a named batch. A sprite effect given as the effect (the placeholder of a
        /// missing shader) takes the transform, so it draws where the batch would.
        /// </summary>
        public void Begin(string name, SpriteSortMode sortMode, BlendState blendState = null, SamplerState samplerState = null,
            DepthStencilState depthStencilState = null, RasterizerState rasterizerState = null, Effect effect = null, Matrix? transformMatrix = null)
        {
            if (effect is SpriteEffect spriteEffect)
                spriteEffect.TransformMatrix = transformMatrix;
            Begin(sortMode, blendState, samplerState, depthStencilState, rasterizerState, effect, transformMatrix);
        }

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color, float scale, Vector2 origin)
            => DrawString(font, text ?? "", position, color, 0, origin, scale, SpriteEffects.None, 1);

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color, Vector2 scale)
            => DrawString(font, text ?? "", position, color, 0, Vector2.Zero, scale, SpriteEffects.None, 1);

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color, Vector2 scale, Vector2 origin)
            => DrawString(font, text ?? "", position, color, 0, origin, scale, SpriteEffects.None, 1);

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color, float scale,
            vxHorizontalJustification horizontal, vxVerticalJustification vertical, float rotation = 0)
        {
            var size = font.MeasureString(text ?? "");
            var origin = new Vector2(horizontal == vxHorizontalJustification.Left ? 0 : horizontal == vxHorizontalJustification.Center ? size.X / 2 : size.X,
                vertical == vxVerticalJustification.Top ? 0 : vertical == vxVerticalJustification.Center ? size.Y / 2 : size.Y);
            DrawString(font, text ?? "", position, color, rotation, origin, scale, SpriteEffects.None, 1);
        }
    }

}

namespace VerticesEngine
{
    /// <summary>The screen: its size, viewport and safe area.</summary>
    public static class vxScreen
    {
        public static int Width => Graphics.vxGraphics.GraphicsDevice.PresentationParameters.BackBufferWidth;
        public static int Height => Graphics.vxGraphics.GraphicsDevice.PresentationParameters.BackBufferHeight;
        public static Viewport Viewport => new Viewport(0, 0, Width, Height);
        public static Rectangle SafeArea => new Rectangle(0, 0, Width, Height);

        /// <summary>A copy of the last frame.</summary>
        public static Texture2D TakeScreenshot()
        {
            var frame = Graphics.vxGraphics.FinalBackBuffer;
            var pixels = new Color[frame.Width * frame.Height];
            frame.GetData(pixels);
            var copy = new Texture2D(frame.GraphicsDevice, frame.Width, frame.Height);
            copy.SetData(pixels);
            return copy;
        }
    }
}
