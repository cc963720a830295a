/*
 * Keys naming the paper and mat styles available to the UI.
 */
namespace ChaoticWorkshop.SDK.UI
{
    public enum BasePaperKey
    {
        Crumpled,
        OldPaper,
        DarkBlueprint,
        Manila,
        CuttingMat,
    };
}
