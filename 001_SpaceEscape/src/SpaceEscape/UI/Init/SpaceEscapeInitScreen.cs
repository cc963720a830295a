/*
 * Startup screen that registers two ship flags in the cloud config, both defaulting to false, and
 * then asks for a refresh. Its Draw shows a pulsing pink gradient with the current startup step's
 * status and animated dots. Inc counts Draw calls for the dots, and timer adds up frame time for
 * the pulse.
 */
using VerticesEngine.UI;
using VerticesEngine;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using VerticesEngine.Diagnostics;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.Themes;
using VerticesEngine.Graphics;
using SpaceEscape.UI.ArtProvider;
using VerticesEngine.AppDash;

namespace SpaceEscape.UI.Init
{
    public class SpaceEscapeInitScreen : VerticesEngine.UI.StartupScreen.vxInitializationScreen
    {
        public Rectangle BackgroundRect = new Rectangle(1, 448, 62, 62);
        int Inc;
        float timer;
        public override void LoadContent()
        {
            base.LoadContent();
            // Both keys are registered before RefreshCloudConfig is requested.
            AppDashManager.CloudConfig.RegisterConfig(ConficKeys.isShipEnabled_Spiker, false);
            AppDashManager.CloudConfig.RegisterConfig(ConficKeys.isShipEnabled_Lifter, false);
            AppDashManager.Instance.RefreshCloudConfig();
        }
        public override void Draw()
        {
            Inc++;
            vxGraphics.GraphicsDevice.Clear(Color.Black);
            vxGraphics.SpriteBatch.Begin("InitScreen");
            timer += vxTime.DeltaTime;
            // The gradient's opacity is a sine of timer scaled by 0.5 and lifted by 0.6, so it
            // pulses over time.
            vxGraphics.SpriteBatch.Draw(vxInternalAssets.Textures.Gradient, vxGraphics.GraphicsDevice.Viewport.Bounds, null,
                Color.DeepPink * (vxMathHelper.Sin(vxMathHelper.RadToDeg(timer)) * 0.5f + 0.6f), 0, Vector2.Zero, SpriteEffects.FlipVertically, 1f);
            if (activeStep != null)
            {
                // A smaller font is used on portable hardware.
                var font = (vxEngine.PlatformType == vxPlatformHardwareType.Portable)? vxGUITheme.Fonts.Size12: vxGUITheme.Fonts.Size16;
                var fontSize = font.MeasureString(activeStep.Status);
                // The status is centred horizontally, five sixths of the way down the screen.
                var pos = new Vector2(vxScreen.Width/2, (vxScreen.Height*0.83333333f));
                // Dots advance every 15 Draw calls and cycle through 0 to 4: Inc 0-14 shows none,
                // 15-29 shows one, 60-74 shows four, and 75 starts again with none.
                var status = (activeStep?.Status) + ((IsDotAnimEnabled) ? new string('.', (Inc / 15) % 5) : "");
                // The origin is half the size of the status measured without dots, so the text
                // centres on pos; the shadow is offset 4 pixels.
                vxGraphics.SpriteBatch.DrawString(font, status, pos + Vector2.One * 4, Color.Black * 0.75f, vxLayout.ScaleAvg, fontSize / 2);
                vxGraphics.SpriteBatch.DrawString(font, status, pos, Color.White, vxLayout.ScaleAvg, fontSize / 2);
            }
            // Version info is drawn inside the same Begin/End batch.
            vxEngine.Instance.DrawVersionInfo(Color.White, TransitionAlpha);
            vxGraphics.SpriteBatch.End();
        }
    }
}
