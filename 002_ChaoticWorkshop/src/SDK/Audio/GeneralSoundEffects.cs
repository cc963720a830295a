/*
 * Keys for sound effects shared across the game, from level results to switches and explosions.
 */
namespace ChaoticWorkshop.SDK.Audio
{
    public enum GeneralSoundEffects
    {
        LevelSuccess,
        LevelFailure,
        ChapterUnlock,
        PaperFold,
        OnCreation1,
        OnCreation2,
        OnCreation3,
        OnHitBasic,
        Explosion1,
        Explosion2,
        FireStart,
        SwitchOn,
        SwitchOff,
    }
}
