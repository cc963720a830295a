/*
 * Enumerations that name sounds, config flags and sprite frames by key. EntitiesKeys, ShipsKeys
 * and UIKeys share their names with the Entities, Ships and UI spritesheets listed in AssetPaths.
 * All of them use default numbering from 0, so inserting a member in the middle shifts every value
 * after it, which matters wherever a value is stored or compared as an integer.
 */
using Microsoft.Xna.Framework;
using Vector2 = System.Numerics.Vector2;
using VerticesEngine;
using VerticesEngine.Diagnostics;
using VerticesEngine.Utilities;
using ShipsKeys = SpaceEscape.ShipsKeys;

namespace SpaceEscape
{
    public enum SoundEffectKey
    {
        SndFxExp1,
        SndFxExp2,
        SndFxMissileWoosh,
        ShipLoop,
        ShipDeploy,
        ShipShields,
        Coin,
        PewPew1,
        Shield1,
        Shield2,
        Shield3,
        Hyperdrive,
        Sonar,
        BeamCannonCharge,
        BeamCannonFire,
        ShipFail1,
        ShipFail2,
        ShipFail3,
        ShipFail4,
        ShipFail5,
        ShipFail6
    }

    /// <summary>
    /// Flags named isShipEnabled_ plus a ShipsKeys member name, covering two of the nine ships:
    /// Spiker and Lifter.
    /// </summary>
    public enum ConficKeys
    {
        isShipEnabled_Spiker,
        isShipEnabled_Lifter
    }

    public enum EntitiesKeys
    {
        Cloud1,
        Cloud2,
        Satilite,
        IonCannon,
        ABomb,
        Blank,
        BoostPickup,
        EMPPickup,
        ExplosionCloud1,
        ExplosionCloud2,
        FighterJet,
        FlaresPickup,
        GradientUp,
        HealthPickup,
        HomingMissile,
        IonCannonBeam,
        Mine,
        OrbitalCannon,
        OrbitalCannonPewPew,
        PickupShield,
        Ping,
        QuestionAlert,
        RaptorMissile,
        SeekerMissile,
        SeekerMissilePickup,
        Shield,
        WarningAlert,
        Flare
    }

    /// <summary>
    /// Nine ships, from BlueArrow = 0 to TheBeast = 8.
    /// </summary>
    public enum ShipsKeys
    {
        BlueArrow,
        Hornet,
        Icaris,
        Javelins,
        Lifter,
        MarkTwo,
        RazorBack,
        Spiker,
        TheBeast
    }

    public enum UIKeys
    {
        ArrowLeft_Large,
        ArrowRight_Large,
        BasicShip,
        best_altitude,
        best_mines,
        best_missiles,
        best_time,
        question,
        social_discord,
        action_back,
        action_share,
        Construction,
        item_locked,
        Recording,
        ArrowLeft,
        ArrowRight,
        arrow_switch,
        blank,
        shield,
        speedometer
    }
}
