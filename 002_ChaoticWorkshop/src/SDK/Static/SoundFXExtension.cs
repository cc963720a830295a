using Microsoft.Xna.Framework;

namespace ChaoticWorkshop.SDK.Static
{
    /// <summary>
    /// Helpers for impact sounds.
    /// </summary>
    public static class SoundFXExtension
    {
        /// <summary>
        /// Maps an impact speed to a sound level from 0 to 1, the same scale the items use for
        /// their hit sounds: the speed divided by 10 and clamped, so 5 gives 0.5 and 10 or more
        /// gives 1.
        /// </summary>
        public static float VolumeFromImpact(float impact)
        {
            return MathHelper.Clamp(impact / 10f, 0f, 1f);
        }
    }
}
