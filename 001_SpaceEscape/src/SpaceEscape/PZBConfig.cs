/*
 * Declares an empty public class in the SpaceEscape namespace.
 */
namespace SpaceEscape
{
    public class PZBConfig
    {
    }
}
