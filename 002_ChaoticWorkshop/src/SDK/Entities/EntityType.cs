/*
 * Enumerations describing entities: their core kinds, criteria rules, editor roles, materials,
 * physical states, joints, body shapes and reactivity.
 */
namespace ChaoticWorkshop.SDK.Entities
{
    /// <summary>
    /// Item_None is 0 as in ItemTypes, but the two criteria members here are 1 and 2, not 122 and
    /// 123, so only conversion by name lines them up.
    /// </summary>
    public enum CoreItemType
    {
        Item_None,
        LevelCriteriaEntity,
        FailureCriteriaEntity
    }

    public enum CoreItemTypeGroup
    {
        Default
    }

    public enum CriteriaType
    {
        InContact,
        Touched,
        NotTouched
    }

    public enum EntityEditorType
    {
        FreeItem,
        LockedItem,
        SolutionItem
    }

    public enum ItemMaterialType
    {
        Inert,
        Metal,
        Wood,
        Plastic,
        Fluid
    }

    public enum ItemPhysicalState
    {
        Normal,
        OnFire,
        Frozen,
        Broken
    }

    public enum ItemSelectionState
    {
        Translate,
        Rotate
    }

    public enum JointType
    {
        Rope,
        Electrical,
        TimedRelease,
        Mount,
        Singularity
    }

    public enum PhysicsBodyType
    {
        Circle,
        Rectangle,
        FreeForm
    }

    public enum Reactivity
    {
        Inert,
        Flammable,
        Explosive
    }
}
