// Stand-in for the VerticesEngine game engine (not published anywhere this project can reach): only what the games call.
using System;
using Microsoft.Xna.Framework;
using VerticesEngine.Graphics;

namespace VerticesEngine
{
    public enum vxPlatformHardwareType { Desktop, Mobile, Phone, Portable, Console, TV, Web }
    public enum vxPlatformOS { Windows, macOS, Linux, Android, iOS }
    public enum vxPlatformType { ItchIO, Steam, Android, iOS, Desktop }
    public enum vxReleasePlatformType { Desktop, Linux }
    public enum vxGameEnviromentType { TwoD, ThreeD }
    public enum vxOrientationType { HORIZONTAL, Portrait }
    public enum vxStartGameMode { WhenPossible, Blank, File }
    public enum vxEnumEntityController { None, Local, Remote, AI }
    public enum vxEnumNetworkPlayerRole { Client, Host }
    public enum vxNetworkGameType { None, Local, Online }
    public enum vxHorizontalJustification { Left, Center, Right }
    public enum vxVerticalJustification { Top, Center, Bottom }

    [Flags]
    public enum vxGameConfigFlags
    {
        None = 0,
        AllOrientations = 1,
        UseGameContentPack = 2,
        EnableMods = 4,
        DisableTiltedPlayerProfile = 8,
        DisableLoadingScreenLogo = 16,
        DisableGlobalMouseCursor = 32,
        All = 63
    }

    /// <summary>Game-wide configuration read by vxGame from its class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class vxGameConfigurations : Attribute
    {
        public string GameName = "";
        public vxGameEnviromentType GameType;
        public vxOrientationType MainOrientation;
        public vxGameConfigFlags ConfigOptions = vxGameConfigFlags.All;
    }

    /// <summary>The running engine: holds the game, the platform facts and the current scene.</summary>
    public partial class vxEngine
    {
        public static vxEngine Instance { get; private set; }

        public static vxPlatformHardwareType PlatformType => vxPlatformHardwareType.Desktop;
        public static vxPlatformOS PlatformOS => OperatingSystem.IsWindows() ? vxPlatformOS.Windows : OperatingSystem.IsMacOS() ? vxPlatformOS.macOS : vxPlatformOS.Linux;
        public static vxReleasePlatformType ReleasePlatformType => vxReleasePlatformType.Desktop;

        public vxGame Game { get; }

        /// <summary>The top gameplay scene, or the top scene when no gameplay scene is loaded.</summary>
        public vxGameplaySceneBase CurrentScene => vxSceneManager.CurrentScene;

        internal vxEngine(vxGame game)
        {
            Game = game;
            Instance = this;
        }

        public void DrawVersionInfo(Color color, float alpha)
        {
            var font = vxInternalAssets.Fonts.ViewerFont;
            string text = "v. " + Game.Version;
            var size = font.MeasureString(text);
            vxGraphics.SpriteBatch.DrawString(font, text, new Vector2(vxScreen.Width - size.X - 8, vxScreen.Height - size.Y - 8), color * alpha);
        }

        /// <summary>Logs an unhandled exception and writes the log to disk.</summary>
        public static void OnCrash(Exception ex)
        {
            vxConsole.WriteException(ex);
            vxConsole.DumpLog();
        }
    }
}
