namespace SpaceEscape
{
    /// <summary>
    /// Ordinal values follow declaration order, so add new modes only at the end.
    /// </summary>
    public enum GamePlayType
    {
        MissileRace,
        DogFight,
        TowerEScape,
        Insane
    }
}
