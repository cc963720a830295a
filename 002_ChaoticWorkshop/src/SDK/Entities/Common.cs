/*
 * Resize directions and the interface for items that expose a settable mass.
 */
using Microsoft.Xna.Framework;

namespace ChaoticWorkshop.SDK.Entities
{
    public enum ReSizableOrientation
    {
        North,
        South,
        East,
        West
    };

    public interface SandboxItem
    {
        float Mass { get; set; }
    }
}
