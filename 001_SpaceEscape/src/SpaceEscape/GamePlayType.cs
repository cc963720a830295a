/*
 * Defines the four game modes and, through an extension method, gives each one the text used for
 * its display name. MissileRace, DogFight and Insane return keys from PZBLocKeys, while other
 * values fall to the default branch.
 */
namespace SpaceEscape
{
    public enum GamePlayType
    {
        MissileRace,
        DogFight,
        TowerEScape,
        Insane
    }

    public static class GamePlayTypeExtensions
    {
        /// <summary>The localisation key of the mode's name.</summary>
        public static string GetDisplayName(this GamePlayType gamePlayType)
        {
            switch (gamePlayType)
            {
                case GamePlayType.MissileRace:
                    return PZBLocKeys.GameMode_SprintToOrbit;
                case GamePlayType.DogFight:
                    return PZBLocKeys.GameMode_FighterEscape;
                case GamePlayType.Insane:
                    return PZBLocKeys.GameMode_InsaneMode;
                // Reached by TowerEScape and by any integer cast outside the enum, such as
                // (GamePlayType)7, both of which return the literal "Tower Dodge".
                default:
                    return "Tower Dodge";
            }
        }
    }
}
