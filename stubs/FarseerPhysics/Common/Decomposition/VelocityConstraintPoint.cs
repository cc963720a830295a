// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
namespace FarseerPhysics.Common.Decomposition
{
    /// <summary>The impulse at one contact point, split into its normal and tangent parts.</summary>
    public struct VelocityConstraintPoint
    {
        /// <summary>Impulse along the normal that stopped the bodies moving into each other.</summary>
        public float normalImpulse;

        /// <summary>Always 0: the stand-in has no friction.</summary>
        public float tangentImpulse;
    }
}
