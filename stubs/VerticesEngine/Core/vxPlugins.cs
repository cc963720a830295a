// Stand-in for the VerticesEngine game engine: content packs and diagnostics.
using System.Collections;
using Microsoft.Xna.Framework.Graphics;

namespace VerticesEngine.Plugins
{
    public enum vxContentPackType { Base, DLC, Mod }

    /// <summary>A game's content: loaded as a coroutine by the start sequence, its assembly scanned for registrations.</summary>
    public interface vxIContentPack
    {
        string Name { get; }
        string Description { get; }
        string ID { get; }
        Texture2D MainSpriteSheet { get; }
        bool IsLoaded { get; }
        vxContentPackType ContentPackType { get; }
        void Initialise();
        IEnumerator LoadContent();
    }
}

namespace VerticesEngine.Diagnostics
{
    /// <summary>The debug console's output.</summary>
    public class vxDebugCommandUI
    {
        public void Echo(object line) => vxConsole.Echo(line);
    }

    public static partial class vxDebug
    {
        public static vxDebugCommandUI CommandUI { get; } = new vxDebugCommandUI();

        /// <summary>Logs a debug line between two world points (the stand-in draws no debug overlay).</summary>
        public static void DrawLine(Microsoft.Xna.Framework.Vector2 start, Microsoft.Xna.Framework.Vector2 end, Microsoft.Xna.Framework.Color colour) { }

        public static void LogNet(object message) => vxConsole.WriteNetworkLine(message);
        public static void LogNet(object message, string tag) => vxConsole.WriteNetworkLine("[" + tag + "] " + message);
    }
}
