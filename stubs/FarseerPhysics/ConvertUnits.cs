// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using Microsoft.Xna.Framework;

namespace FarseerPhysics
{
    /// <summary>
    /// Converts between display units (pixels) and simulation units (metres).
    /// By default 64 display units make one simulation unit.
    /// </summary>
    public static class ConvertUnits
    {
        private const float DisplayUnitsPerSimUnit = 64f;

        public static float ToDisplayUnits(float simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToDisplayUnits(Vector2 simUnits)
        {
            return simUnits * DisplayUnitsPerSimUnit;
        }

        public static float ToSimUnits(float displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }

        public static Vector2 ToSimUnits(Vector2 displayUnits)
        {
            return displayUnits / DisplayUnitsPerSimUnit;
        }
    }
}
