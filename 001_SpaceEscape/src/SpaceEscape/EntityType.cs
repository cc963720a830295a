/*
 * Enumerates the kinds of game entity, threats and pickups alike, numbered 0 to 12 in declaration
 * order.
 */
namespace SpaceEscape
{
    public enum EntityType
    {
        Missile,
        RaptorMissile,
        Mines,
        Satellite,
        AttackFighter,
        OrbitalGun,
        IonCannon,
        Shield,
        Health,
        SpeedBoost,
        Flare,
        EMP,
        WaspMissiles
    }
}
