/*
 * Enumerations for the base game: content packs, wick and wheel states, sound effect and particle
 * keys, game modes, chapter themes, the catalogue of item types, level generation kinds and a
 * localization key. None sets explicit values, so each member's number is its position counting
 * from zero. Adding, removing or reordering members shifts the numbers of every member after it,
 * and any stored or cast numeric value then points at a different member.
 */
namespace ChaoticWorkshop.BaseGame
{
    /// <summary>
    /// BaseGame comes first, so it is the default value (0) of a ContentPackType field or variable
    /// that was never assigned.
    /// </summary>
    public enum ContentPackType
    {
        BaseGame,
        Steampunk,
        TestBed
    }

    /// <summary>
    /// NotLit is 0, so a new or unassigned WickStatus starts out as not lit.
    /// </summary>
    public enum WickStatus
    {
        NotLit,
        Lit,
        Finished
    }

    public enum WheelPosition
    {
        Front,
        Back
    }

    /// <summary>
    /// Numbered variants such as BowlingBallHit1 to BowlingBallHit3 are separate members with
    /// consecutive values, 0 to 2 for that group; the trailing comma after the last member is legal
    /// and adds nothing.
    /// </summary>
    public enum BaseGameSoundEffects
    {
        BowlingBallHit1,
        BowlingBallHit2,
        BowlingBallHit3,
        BoulderHit1,
        BoulderHit2,
        BoulderHit3,
        TennisBallHit1,
        TennisBallHit2,
        TennisBallHit3,
        MetalCrateHit1,
        MetalCrateHit2,
        MetalCrateHit3,
        MetalCrateHit4,
        WoodenCrateHit1,
        WoodenCrateHit2,
        WoodenCrateHit3,
        ChickenCluck,
        ChickenSquak,
        PinballBouncer,
        LaunchPad1,
        LaunchPad2,
        LaunchPad3,
        SpringBoing1,
        SpringBoing2,
        SpringBoing3,
        SpringBoing4,
        TennisBallGunFire1,
        TennisBallGunFire2,
        TennisBallGunFire3,
        TennisBallGunFire4,
        FireExtSwoosh,
        FanHum,
        BlowerHum,
        BalloonPop,
        ToastPop,
        RubberDuckSqueek1,
        RubberDuckSqueek2,
        RubberDuckSqueek3,
        RubberDuckSqueek4,
        LaserHum,
        BlackWholeSwoosh1,
        BlackWholeSwoosh2,
        BlackWholeSwoosh3,
    }

    public enum BaseGameParticles
    {
        Cupcake,
        CokeFizzParticle,
        RoastedChicken,
        BrokenChickenCrate,
        BrokenWoodenCrate,
        BurntWoodenPiece1,
        BurntWoodenPiece2,
        BurntWoodenPiece3
    }

    /// <summary>
    /// Puzzle is 0 here, while LevelContentGenType puts Puzzle at 1 and Chaos at 2, so casting
    /// between the two enums by number turns Puzzle into Intro and Chaos into Puzzle; converting by
    /// name keeps the meaning.
    /// </summary>
    public enum BaseGameMode
    {
        Puzzle,
        Chaos
    }

    /// <summary>
    /// Chapter1 to Chapter5 carry the values 0 to 4, so a chapter's value is one less than the
    /// number in its name.
    /// </summary>
    public enum BaseGameThemes
    {
        Chapter1,
        Chapter2,
        Chapter3,
        Chapter4,
        Chapter5,
    }

    /// <summary>
    /// Item_None is 0 and the default. Members follow one another with no gaps, so
    /// LevelCriteriaEntity is 122 and FailureCriteriaEntity 123, while CoreItemType gives the same
    /// names 1 and 2; converting between the two enums must go by name, not by number.
    /// </summary>
    public enum ItemTypes
    {
        Item_None,
        Ball_Baseball,
        Ball_Boulder,
        Ball_BowlingBall,
        Ball_Orange,
        Ball_Led,
        Ball_Sumo,
        Ball_TennisBall,
        Ball_Watermelon,
        Ball_LilPiggy,
        Ball_Wrckngbll,
        Blower_Fan,
        Blower_Leaf,
        Crate_Chkn,
        Crate_Dymnt,
        Crate_Metal,
        Crate_Cncrt,
        Crate_Nitro,
        Crate_Wooden,
        Cnstrctn_Duct_90,
        Cnstrctn_Duct_Striaght,
        Elctrcl_Battery,
        Elctrcl_Switch,
        Elctrcl_WallSwitch,
        Elctrcl_WirelessButton,
        Elctrcl_PushButton,
        Elctrcl_Motor,
        Elctrcl_Winch,
        Elctrcl_ElctroMagnet,
        Elctrcl_SuperElctroMagnet,
        Envr_Spikes,
        Env_LnchPd,
        Env_LnchPd_Trgr,
        Cnstrctn_Bamboo,
        Cnstrctn_Stlpltfrm_0,
        Cnstrctn_Stlpltfrm_45,
        Cnstrctn_BrickWall,
        Cnstrctn_TrapDoor,
        Cnstrctn_TrapDoor_Door,
        Cnstrctn_Wdnpltfrm_0,
        Cnstrctn_Wdnpltfrm_0_128,
        Cnstrctn_Wdnpltfrm_0_192,
        Cnstrctn_Wdnpltfrm_45,
        Cnstrctn_Plank_Wood64,
        Cnstrctn_Plank_Wood96,
        Cnstrctn_Plank_Wood128,
        Cnstrctn_Truss,
        Env_Sprng,
        Exp_Dynamite,
        Exp_Dynamite_Wick,
        Exp_Particle_Blast,
        Exp_ProximityMines,
        Exp_Grenade,
        Exp_RedBarrel,
        Exp_WoodenBarrel,
        Fire_CampFire,
        Fire_Candle,
        Mech_Crankshaft,
        Misc_Anvil,
        Misc_Cactus,
        Misc_Gear,
        Misc_Hydrant,
        Misc_KtchnSnk,
        Misc_RubberDuck,
        Misc_Domino,
        Misc_TeeTerTotter,
        Misc_ConveyorBelt,
        Misc_Balloon,
        Misc_Magnet,
        Misc_Toaster,
        Misc_Toast,
        Mech_Pulley,
        Mech_Pulley_Connection,
        Misc_RedButton,
        EntityPulleyWheel,
        Mech_Latch,
        Trambopaline,
        PinBall_Bouncer,
        PinBall_TriBouncer,
        PinBall_Flippers,
        Prjtl_CupcakeCannon,
        Prjtl_TnsBllGn,
        Prjtl_BRRBRB,
        Prjtl_Catapult,
        Prjtl_RocketPunch,
        Prjtl_FlrGn,
        Prjtl_Flr,
        Prjtl_FireExtngshr,
        Prjtl_Cola,
        Prjtl_FireExtngshr_Trigger,
        Prjtl_PropaneTank,
        Prjtl_PropaneTank_Trigger,
        Prjtl_PigCannon,
        Prjtl_SpearGun,
        Prjtl_Plunger,
        Prjtl_PlungerCannon,
        Prjtl_Rocket,
        Prjtl_FirecrackerLauncher,
        Prjtl_Firecracker_Particle,
        Vehicle_Cart,
        Vehicle_Cart_Wheel,
        Vehicle_RC_Wheel,
        Vehicle_Wheel,
        Vehicle_RC,
        Vehicle_RC_Remote,
        Platform_30,
        Sci_Rocket,
        Sci_Rocket_Particle,
        Sci_Laser,
        Sci_TrctrBm,
        Sci_BlckHl,
        Sci_WhtHl,
        Sci_GravityDir,
        Sci_MiniRockets,
        Joints_Rope,
        Joints_TimeRelease,
        Joints_ElectCnctn,
        Joints_Pulley,
        Joints_Pin,
        Joint_Mount_Cncrt,
        Joints_Mount,
        Joints_WrmHle,
        LevelCriteriaEntity,
        FailureCriteriaEntity,
        Particle,
        Particle_Glow,
    }

    public enum LevelContentGenType
    {
        Intro,
        Puzzle,
        Chaos
    }

    public enum Localization
    {
        Chapter
    }
}
