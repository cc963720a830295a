using Microsoft.Xna.Framework;

namespace SpaceEscape
{
    /// <summary>
    /// A class created to store a pair for Sky colors for each level
    /// </summary>
    public class SkyColourPair
    {
        /// <summary>
        /// Defaults apply only to code that overwrites them; the constructor always sets all three.
        /// </summary>
        public Color Lower = Color.White;
        public Color Higher = Color.DeepSkyBlue;
        public Color Trail = Color.DarkOrange;

        public SkyColourPair(Color lower, Color higher, Color trail)
        {
            Lower = lower;
            Higher = higher;
            Trail = trail;
        }
    }
}
