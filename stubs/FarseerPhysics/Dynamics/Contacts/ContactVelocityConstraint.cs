// Stand-in for the FarseerPhysics library (not served by any registry): only what the games call.
using FarseerPhysics.Common.Decomposition;

namespace FarseerPhysics.Dynamics.Contacts
{
    /// <summary>The impulses a contact applied in the last step.</summary>
    public class ContactVelocityConstraint
    {
        public VelocityConstraintPoint[] points = new VelocityConstraintPoint[2];

        public int pointCount;
    }
}
