/*
 * Declares an internal class Mech_DowelGear that has no members.
 */
namespace Weldebex.App.CartoonPhysics.Items.Mechanisms
{
    class Mech_DowelGear
    {
    }
}
