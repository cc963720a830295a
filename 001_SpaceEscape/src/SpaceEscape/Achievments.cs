/*
 * Lists the achievements the game can award and the kinds of criteria used to measure progress.
 * Only ReachedSpace10Times has an explicit value, 0, and the rest count up from it.
 */
using VerticesEngine;
using Microsoft.Xna.Framework;

namespace SpaceEscape
{
    public enum Achievments
    {
        ReachedSpace10Times = 0,
        Destroy7Mines,
        Destroy5OrbitalGuns,
        Destroy5Satellites,
        Destroy25Fighters,
        DestroyIonCannon,
        Survived250Missiles,
        Survived1Minutes,
        Survived3Minutes,
        Survived5Minutes,
        Survived10Minutes
    }

    public enum CriteriaType
    {
        MissilesDestroyed,
        MinesDesroyed,
        AltitudeReached,
        ScoreAchieved
    }
}
