/*
 * Empty class with no members, used for no behaviour.
 */
namespace ChaoticWorkshop.SDK.Levels
{
    public class ChaoticWorkshopSceneBaseClass
    {
    }
}
