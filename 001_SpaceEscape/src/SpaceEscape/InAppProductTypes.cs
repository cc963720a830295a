/*
 * Lists in-app products; it has one member, GoAddFree, with value 0.
 */
namespace SpaceEscape
{
    public enum InAppProductTypes
    {
        GoAddFree
    }
}
