/*
 * Shared enumerations for scoring, game modes, particles, selection, simulation state, purchasable
 * products and item groups.
 */
namespace ChaoticWorkshop.SDK
{
    /// <summary>
    /// Gold is 0 and None is 3, so an unassigned BoltScoreType reads as Gold, not None.
    /// </summary>
    public enum BoltScoreType
    {
        Gold,
        Silver,
        Bronze,
        None
    }

    public enum ChaoticGameModeType
    {
        Puzzle,
        Chaos,
        Custom
    }

    public enum ParticleTypes
    {
        Score,
        EntityCreated,
        Fire,
        Explosion,
        Smoke,
        ExtngshrSmoke,
        Scorch
    }

    public enum SelectionMode
    {
        Pan,
        Rotate
    }

    /// <summary>
    /// Running is 0, so a SimulationStatus left unassigned reads as Running.
    /// </summary>
    public enum SimulationStatus
    {
        Running,
        Stopped,
        Editing
    }

    public enum InAppProductTypes
    {
        GoAddFree,
        DLCSteampunk,
        DLCTheLab,
    }

    public enum ItemTypeGroup
    {
        BallsAndBoxes,
        Construction,
        Criteria,
        Science,
        Projectile,
        Electrical,
        Explosives,
        Joints,
        Miscelanous,
        Mechanisms,
    }
}
