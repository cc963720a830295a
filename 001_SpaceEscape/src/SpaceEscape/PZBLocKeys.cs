/// <summary>Loc keys used as the default entry values.</summary>
namespace SpaceEscape
{
    /// <summary>
    /// Every key is a public const string read through the type name. For example,
    /// LeaderboardChoiceScreen uses Profile_GlobalLeaderboards as its title and the GameMode_ keys
    /// as entry labels. C# copies const values into each compiled caller, so a changed string
    /// reaches another assembly only after that assembly is rebuilt. Renaming a constant leaves its
    /// string unchanged.
    /// </summary>
    public class PZBLocKeys
    {
        #region StringKeys

        /// <summary>
        /// Most values are the constant name with each underscore turned into a slash. Menu_Play
        /// gives "Menu/Play" and Settings_Audio_Music gives "Settings/Audio/Music". Single-word
        /// names such as Help or Pause have no slash at all.
        /// </summary>
        public const string Menu_Play = @"Menu/Play";
        public const string Menu_Multiplayer = @"Menu/Multiplayer";
        public const string Menu_Multiplayer_ComingSoon_Title = @"Menu/Multiplayer/ComingSoon/Title";
        public const string Menu_Multiplayer_ComingSoon_Description = @"Menu/Multiplayer/ComingSoon/Description";
        public const string Menu_Tutorials = @"Menu/Tutorials";
        public const string Menu_Settings = @"Menu/Settings";
        public const string Menu_Exit = @"Menu/Exit";
        public const string Menu_Follow = @"Menu/Follow";
        /// <summary>
        /// The Social_ keys nest a parent and child key, so "Social/Twitter/Tweet" sits one level
        /// below "Social/Twitter". Both are separate strings, and neither is built from the other.
        /// </summary>
        public const string Social_Twitter = @"Social/Twitter";
        public const string Social_Twitter_Tweet = @"Social/Twitter/Tweet";
        public const string Purchase_OpeningPurchases = @"Purchase/OpeningPurchases";
        public const string Menu_Action_Resume = @"Menu/Action/Resume";
        /// <summary>
        /// This literal has no @ prefix, unlike its neighbours. The text holds no backslashes or
        /// quotes, so a regular and a verbatim literal give the same value, "Menu/GameMode/Select".
        /// </summary>
        public const string Menu_GameMode_Select = "Menu/GameMode/Select";
        public const string Menu_Action_Apply = @"Menu/Action/Apply";
        /// <summary>
        /// LeaderboardChoiceScreen uses this as the label of its Back entry, and selecting that
        /// entry calls the base screen's OnCancel.
        /// </summary>
        public const string Menu_Action_Back = @"Menu/Action/Back";
        public const string Game_Misc_Best = @"Game/Misc/Best";
        public const string MIsc_Boost = @"MIsc/Boost";
        public const string Misc_Action_Cancel = @"Misc/Action/Cancel";
        public const string Menu_Challenges = @"Menu/Challenges";
        public const string Misc_Credits = @"Misc/Credits";
        public const string Misc_Debug = @"Misc/Debug";
        public const string Social_Discord = @"Social/Discord";
        public const string Social_Discord_Join = @"Social/Discord/Join";
        /// <summary>
        /// From here to Misc_Yes, the entries run roughly in alphabetical order of their last word.
        /// That is why Misc_Down sits under D, Misc_New under N and Misc_Action_OK under O, away
        /// from the other Misc_ keys.
        /// </summary>
        public const string DLC = @"DLC";
        public const string Misc_Down = @"Misc/Down";
        public const string Enemies = @"Enemies";
        public const string Enemy = @"Enemy";
        public const string Entities = @"Entities";
        public const string Enviroment = @"Enviroment";
        public const string Exit = @"Exit";
        public const string File = @"File";
        /// <summary>
        /// "File/By" and "File/License" sit below the single-word key "File". The three values are
        /// independent strings.
        /// </summary>
        public const string File_By = @"File/By";
        public const string File_License = @"File/License";
        public const string From = @"From";
        public const string Game_Core_GameName = @"Game/Core/GameName";
        public const string Game_Misc_LeaveAReview = @"Game/Misc/LeaveAReview";
        public const string Game_Misc_Review_Prompt_Msg = @"Game/Misc/Review/Prompt/Msg";
        public const string Game_Misc_Review_Prompt_Title = @"Game/Misc/Review/Prompt/Title";
        public const string Game_Misc_UpgradeText = @"Game/Misc/UpgradeText";
        /// <summary>
        /// GameMode_ and GameModes_ produce two different prefixes, "GameMode/" and "GameModes/".
        /// The game-mode labels further down (SprintToOrbit, FighterEscape, InsaneMode) use the
        /// singular form.
        /// </summary>
        public const string GameMode_Career = @"GameMode/Career";
        public const string GameMode_Multiplayer = @"GameMode/Multiplayer";
        public const string GameMode_Multiplayer_Networked = @"GameMode/Multiplayer/Networked";
        public const string GameMode_Multiplayer_Splitscreen = @"GameMode/Multiplayer/Splitscreen";
        public const string GameModes_SingleRace = @"GameModes/SingleRace";
        public const string GameModes_SplitScreen = @"GameModes/SplitScreen";
        public const string GameModes_SurvivalMode = @"GameModes/SurvivalMode";
        public const string GameModes_TimeTrial = @"GameModes/TimeTrial";
        /// <summary>
        /// This key is one level deeper than the other GameModes_ keys, under
        /// "GameModes/Settings/".
        /// </summary>
        public const string GameModes_Settings_IsReversed = @"GameModes/Settings/IsReversed";
        public const string GameOver = @"GameOver";
        public const string Help = @"Help";
        public const string Home = @"Home";
        public const string HotKeys = @"HotKeys";
        public const string Industrial = @"Industrial";
        public const string InstalledMods = @"InstalledMods";
        public const string Left = @"Left";
        public const string Level = @"Level";
        public const string LevelSelect = @"LevelSelect";
        public const string Libraries = @"Libraries";
        public const string Library = @"Library";
        public const string Link = @"Link";
        public const string Load = @"Load";
        public const string Loading = @"Loading";
        /// <summary>
        /// The four localization keys share the "Localization/" prefix, and two of them add
        /// suffixes to the same stem: "SetLanguageConfirmation" and
        /// "SetLanguageConfirmationVerbose".
        /// </summary>
        public const string Localization_SetLanguage = @"Localization/SetLanguage";
        public const string Localization_SetLanguagePrompt = @"Localization/SetLanguagePrompt";
        public const string Localization_SetLanguageConfirmation = @"Localization/SetLanguageConfirmation";
        public const string Localization_SetLanguageConfirmationVerbose = @"Localization/SetLanguageConfirmationVerbose";
        /// <summary>
        /// This is the only value with spaces and no slashes. Here the underscores in the name
        /// stand for spaces, so the key is "Manage Imported Entities", not a three-level path.
        /// </summary>
        public const string Manage_Imported_Entities = @"Manage Imported Entities";
        public const string Menu_Main = @"Menu/Main";
        public const string Menu_Quit = @"Menu/Quit";
        public const string Menu_QuitPrompt_Message = @"Menu/QuitPrompt/Message";
        public const string Menu_QuitPrompt_Title = @"Menu/QuitPrompt/Title";
        public const string Menu_Sanbox = @"Menu/Sanbox";
        public const string Menu_TrackEditor = @"Menu/TrackEditor";
        public const string Menu_ShipEditor = @"Menu/ShipEditor";
        public const string Mods = @"Mods";
        public const string Multiplayer = @"Multiplayer";
        /// <summary>
        /// Net_ and Network_ are two separate prefixes, "Net/" and "Network/". Sign-in and sign-out
        /// exist under both, as "Net/SignIn" and "Network/User/SignIn", which are different
        /// strings.
        /// </summary>
        public const string Net_LAN = @"Net/LAN";
        public const string Net_Login_OnError = @"Net/Login/OnError";
        public const string Net_Login_OnSuccess = @"Net/Login/OnSuccess";
        public const string Net_Multiplayer = @"Net/Multiplayer";
        public const string Net_SignIn = @"Net/SignIn";
        public const string Net_SignOut = @"Net/SignOut";
        public const string Net_Steam_Login = @"Net/Steam/Login";
        public const string Network_Lobby_CreateNew = @"Network/Lobby/CreateNew";
        public const string Network_Lobby_Join = @"Network/Lobby/Join";
        /// <summary>
        /// Each network play mode has a plain key and a Title key one level below it, as in
        /// "Network/PlayMode/LAN" and "Network/PlayMode/LAN/Title".
        /// </summary>
        public const string Network_PlayMode_LAN = @"Network/PlayMode/LAN";
        public const string Network_PlayMode_LAN_Title = @"Network/PlayMode/LAN/Title";
        public const string Network_PlayMode_Online = @"Network/PlayMode/Online";
        public const string Network_PlayMode_Online_Title = @"Network/PlayMode/Online/Title";
        public const string Network_User_Name = @"Network/User/Name";
        public const string Network_User_SignIn = @"Network/User/SignIn";
        public const string Network_User_SignOut = @"Network/User/SignOut";
        /// <summary>
        /// Misc_New gives "Misc/New", while Sandbox_NewEntity, on the next line, gives
        /// "Sandbox/NewEntity". Their placement here follows the alphabetical order of the last
        /// word, not the prefix.
        /// </summary>
        public const string Misc_New = @"Misc/New";
        public const string Sandbox_NewEntity = @"Sandbox/NewEntity";
        public const string Misc_Next = @"Misc/Next";
        public const string Misc_No = @"Misc/No";
        public const string Misc_Action_OK = @"Misc/Action/OK";
        public const string Misc_Open = @"Misc/Open";
        public const string Pause = @"Pause";
        public const string Paused = @"Paused";
        public const string Physics = @"Physics";
        public const string Play = @"Play";
        public const string PleaseWait = @"PleaseWait";
        public const string PowerUp = @"PowerUp";
        public const string PowerUps = @"PowerUps";
        public const string Previous = @"Previous";
        public const string Profile = @"Profile";
        public const string Profile_Achievements = @"Profile/Achievements";
        public const string Profile_Avatar = @"Profile/Avatar";
        /// <summary>
        /// LeaderboardChoiceScreen passes this key to its base constructor as the menu title.
        /// Profile_Leaderboards on the next line is a different string, "Profile/Leaderboards".
        /// </summary>
        public const string Profile_GlobalLeaderboards = @"Profile/GlobalLeaderboards";
        public const string Profile_Leaderboards = @"Profile/Leaderboards";
        public const string Profile_LeaderboardScoreSubmitted = @"Profile/LeaderboardScoreSubmitted";
        public const string Profile_RestorePurchases = @"Profile/RestorePurchases";
        public const string Profile_UserId = @"Profile/UserId";
        public const string Profile_UserName = @"Profile/UserName";
        public const string Profile_ViewAchievements = @"Profile/ViewAchievements";
        public const string Profile_ViewLeaderboards = @"Profile/ViewLeaderboards";
        public const string Profile_ViewPurchases = @"Profile/ViewPurchases";
        public const string Properties = @"Properties";
        public const string Quit = @"Quit";
        public const string QuitConfirm = @"QuitConfirm";
        public const string Restart = @"Restart";
        public const string Resume = @"Resume";
        public const string Right = @"Right";
        public const string Sandbox = @"Sandbox";
        public const string Sandbox_About = @"Sandbox/About";
        public const string Save = @"Save";
        public const string Saving = @"Saving";
        public const string Score = @"Score";
        public const string Screens_ModelViewer = @"Screens/ModelViewer";
        public const string SessionSetup_OrbitSelection = @"SessionSetup/OrbitSelection";
        public const string SessionSetup_Title = @"SessionSetup/Title";
        public const string Settings = @"Settings";
        /// <summary>
        /// The Settings_ keys keep three levels. Examples are "Settings/Audio/Music" and
        /// "Settings/Graphics/IsVSynced", each with a Title key beside the entries of its group.
        /// </summary>
        public const string Settings_Audio = @"Settings/Audio";
        public const string Settings_Audio_Music = @"Settings/Audio/Music";
        public const string Settings_Audio_SoundEffects = @"Settings/Audio/SoundEffects";
        public const string Settings_Audio_Title = @"Settings/Audio/Title";
        public const string Settings_Controls = @"Settings/Controls";
        public const string Settings_Gamepad_Title = @"Settings/Gamepad/Title";
        public const string Settings_Graphics = @"Settings/Graphics";
        /// <summary>
        /// FullScreen, IsFullScreen and Windowed are three different keys under
        /// "Settings/Graphics/".
        /// </summary>
        public const string Settings_Graphics_FullScreen = @"Settings/Graphics/FullScreen";
        public const string Settings_Graphics_IsFullScreen = @"Settings/Graphics/IsFullScreen";
        public const string Settings_Graphics_IsVSynced = @"Settings/Graphics/IsVSynced";
        public const string Settings_Graphics_Resolution = @"Settings/Graphics/Resolution";
        public const string Settings_Graphics_Title = @"Settings/Graphics/Title";
        public const string Settings_Graphics_Windowed = @"Settings/Graphics/Windowed";
        /// <summary>
        /// Every key-binding label shares the prefix "Settings/Keyboard/KeyBings/Key/", and the
        /// binding Title sits one level higher under "KeyBings". Each value repeats the name's
        /// spelling exactly.
        /// </summary>
        public const string Settings_Keyboard_KeyBings_Key_Back = @"Settings/Keyboard/KeyBings/Key/Back";
        public const string Settings_Keyboard_KeyBings_Key_Croutch = @"Settings/Keyboard/KeyBings/Key/Croutch";
        public const string Settings_Keyboard_KeyBings_Key_Forward = @"Settings/Keyboard/KeyBings/Key/Forward";
        public const string Settings_Keyboard_KeyBings_Key_Interact1 = @"Settings/Keyboard/KeyBings/Key/Interact1";
        public const string Settings_Keyboard_KeyBings_Key_Interact2 = @"Settings/Keyboard/KeyBings/Key/Interact2";
        public const string Settings_Keyboard_KeyBings_Key_Jump = @"Settings/Keyboard/KeyBings/Key/Jump";
        public const string Settings_Keyboard_KeyBings_Key_Left = @"Settings/Keyboard/KeyBings/Key/Left";
        public const string Settings_Keyboard_KeyBings_Key_Right = @"Settings/Keyboard/KeyBings/Key/Right";
        public const string Settings_Keyboard_KeyBings_Title = @"Settings/Keyboard/KeyBings/Title";
        public const string Settings_Keyboard_Title = @"Settings/Keyboard/Title";
        public const string Settings_Localisation = @"Settings/Localisation";
        public const string Settings_Mouse_Title = @"Settings/Mouse/Title";
        /// <summary>
        /// "Menu/Action/Share" and "Menu/Action/Sharing" are separate keys that differ only in
        /// their last word.
        /// </summary>
        public const string Menu_Action_Share = @"Menu/Action/Share";
        public const string Menu_Action_Sharing = @"Menu/Action/Sharing";
        public const string Social_Reddit = @"Social/Reddit";
        /// <summary>
        /// Menu_Tutorial gives "Menu/Tutorial", a different string from Menu_Tutorials
        /// ("Menu/Tutorials") near the top.
        /// </summary>
        public const string Menu_Tutorial = @"Menu/Tutorial";
        public const string Up = @"Up";
        public const string Utility = @"Utility";
        public const string Velocity = @"Velocity";
        public const string View = @"View";
        public const string Workshop = @"Workshop";
        public const string Misc_Yes = @"Misc/Yes";
        /// <summary>
        /// The nine language keys are bare words equal to their constant names, so French gives
        /// "French", with no path prefix.
        /// </summary>
        public const string English = @"English";
        public const string French = @"French";
        public const string Spanish = @"Spanish";
        public const string Italian = @"Italian";
        public const string German = @"German";
        public const string Russian = @"Russian";
        public const string Korean = @"Korean";
        public const string Japanese = @"Japanese";
        public const string Chinese = @"Chinese";

        /// <summary>
        /// "Misc/Locked" is separate from the ship-specific "Ship/Status/Locked" further down.
        /// </summary>
        public const string Misc_Locked = @"Misc/Locked";

        public const string Menu_SelectGameMode = @"Menu/SelectGameMode";

        //Sprint to Orbit
        public const string GameMode_SprintToOrbit = @"GameMode/SprintToOrbit";

        //Fighter Escape
        public const string GameMode_FighterEscape = @"GameMode/FighterEscape";

        //Insane
        public const string GameMode_InsaneMode = @"GameMode/InsaneMode";

        //Tutorial Text
        public const string Tutorial_Text1 = @"Tutorial/Text1";
        /// <summary>
        /// The five tutorial keys differ only in their trailing number, Text1 to Text5. Nothing
        /// here groups them into a list, so each step must name its own constant.
        /// </summary>
        public const string Tutorial_Text2 = @"Tutorial/Text2";
        public const string Tutorial_Text3 = @"Tutorial/Text3";
        public const string Tutorial_Text4 = @"Tutorial/Text4";
        public const string Tutorial_Text5 = @"Tutorial/Text5";

        //Ship Selection
        public const string Menu_ChooseShip = @"Menu/ChooseShip";
        /// <summary>
        /// Each of the five ship types has a Title and Description pair, built as
        /// "Ship/Type/&lt;Name&gt;/Title" and "Ship/Type/&lt;Name&gt;/Description". For example,
        /// Javelin gives "Ship/Type/Javelin/Title".
        /// </summary>
        public const string Menu_ShipSelection = @"Menu/ShipSelection";
        public const string Ship_Status_Locked = @"Ship/Status/Locked";
        public const string Ship_Status_Unlocked = @"Ship/Status/Unlocked";
        public const string Ship_Type_MarkTwo_Title = @"Ship/Type/MarkTwo/Title";
        public const string Ship_Type_MarkTwo_Description = @"Ship/Type/MarkTwo/Description";
        public const string Ship_Type_RazorBack_Title = @"Ship/Type/RazorBack/Title";
        public const string Ship_Type_RazorBack_Description = @"Ship/Type/RazorBack/Description";
        public const string Ship_Type_TheBeast_Title = @"Ship/Type/TheBeast/Title";
        public const string Ship_Type_TheBeast_Description = @"Ship/Type/TheBeast/Description";
        public const string Ship_Type_Javelin_Title = @"Ship/Type/Javelin/Title";
        public const string Ship_Type_Javelin_Description = @"Ship/Type/Javelin/Description";
        public const string Ship_Type_Icaris_Title = @"Ship/Type/Icaris/Title";
        public const string Ship_Type_Icaris_Description = @"Ship/Type/Icaris/Description";

        //Game
        public const string Game_HUD_Altitude = @"Game/HUD/Altitude";
        /// <summary>
        /// The HUD keys share the "Game/HUD/" prefix, and health sits beside altitude.
        /// </summary>
        public const string Game_HUD_Health = @"Game/HUD/Health";

        public const string Game_PowerUps_Title = @"Game/PowerUps/Title";
        /// <summary>
        /// Each item has a Title and Description pair under "Game/Items/&lt;Item&gt;/". The Title
        /// of the power-up group lives separately under "Game/PowerUps/".
        /// </summary>
        public const string Game_Items_Shields_Title = @"Game/Items/Shields/Title";
        public const string Game_Items_Shields_Description = @"Game/Items/Shields/Description";
        public const string Game_Items_Repairs_Title = @"Game/Items/Repairs/Title";
        public const string Game_Items_Repairs_Description = @"Game/Items/Repairs/Description";
        public const string Game_Items_Boost_Title = @"Game/Items/Boost/Title";
        public const string Game_Items_Boost_Description = @"Game/Items/Boost/Description";
        public const string Game_Items_EMP_Title = @"Game/Items/EMP/Title";
        public const string Game_Items_EMP_Description = @"Game/Items/EMP/Description";
        public const string Game_Items_Flares_Title = @"Game/Items/Flares/Title";
        public const string Game_Items_Flares_Description = @"Game/Items/Flares/Description";
        public const string Game_Items_DefenseMissiles_Title = @"Game/Items/DefenseMissiles/Title";
        public const string Game_Items_DefenseMissiles_Description = @"Game/Items/DefenseMissiles/Description";

        /// <summary>
        /// These two values keep underscores, "SdncWind_Title1" and "SdncWind_Desc1", so they
        /// belong to no slash-separated group.
        /// </summary>
        public const string SdncWind_Title1 = @"SdncWind_Title1";
        public const string SdncWind_Desc1 = @"SdncWind_Desc1";

        //Weapons
        public const string Game_Weapons_Missile = @"Game/Weapons/Missile";
        /// <summary>
        /// Singular and plural forms are separate keys, "Game/Weapons/Missile" and
        /// "Game/Weapons/Missiles", and the same holds for Mine and Mines.
        /// </summary>
        public const string Game_Weapons_Missiles = @"Game/Weapons/Missiles";
        public const string Game_Weapons_Mine = @"Game/Weapons/Mine";
        public const string Game_Weapons_Mines = @"Game/Weapons/Mines";
        /// <summary>
        /// Each named weapon has a plain key and a Description key one level below it, such as
        /// "Game/Weapons/HeatSeekerMissile/Description".
        /// </summary>
        public const string Game_Weapons_HeatSeekerMissile = @"Game/Weapons/HeatSeekerMissile";
        public const string Game_Weapons_HeatSeekerMissile_Description = @"Game/Weapons/HeatSeekerMissile/Description";
        public const string Game_Weapons_RaptorMissile = @"Game/Weapons/RaptorMissile";
        public const string Game_Weapons_RaptorMissile_Description = @"Game/Weapons/RaptorMissile/Description";
        public const string Game_Weapons_ProxMines = @"Game/Weapons/ProxMines";
        public const string Game_Weapons_ProxMines_Description = @"Game/Weapons/ProxMines/Description";
        public const string Game_Weapons_UnknownEnemies = @"Game/Weapons/UnknownEnemies";
        public const string Game_Weapons_UnknownEnemies_Description = @"Game/Weapons/UnknownEnemies/Description";

        //Stage1
        public const string Stage1_Title1_EscapeToOrbit = @"Stage1/Title1/EscapeToOrbit";
        /// <summary>
        /// The Stage1 keys come in numbered Title and Desc pairs built from slashes. For example,
        /// "Stage1/Title2/GetToZeroG" pairs with "Stage1/Desc2/AvoidRockets".
        /// </summary>
        public const string Stage1_Desc1_PowerUpsAreFriends = @"Stage1/Desc1/PowerUpsAreFriends";
        public const string Stage1_Title2_GetToZeroG = @"Stage1/Title2/GetToZeroG";
        public const string Stage1_Desc2_AvoidRockets = @"Stage1/Desc2/AvoidRockets";
        public const string Stage1_Title3_GetOutOfAtmo = @"Stage1/Title3/GetOutOfAtmo";
        public const string Stage1_Desc3_RocketsAreNotFriends = @"Stage1/Desc3/RocketsAreNotFriends";

        public const string Stage1_Title4_InboundMissiles = @"Stage1/Title4/InboundMissiles";
        public const string Stage1_Desc4_IfThereWasEverATimeToLeave = @"Stage1/Desc4/IfThereWasEverATimeToLeave";

        public const string Stage1_Title5_GetOffWorld = @"Stage1/Title5/GetOffWorld";
        /// <summary>
        /// The fifth description changes format. Its value, "Stage1Desc5_GoUpAndKeepGoingUp",
        /// equals the constant name with no slashes, unlike Desc1 to Desc4.
        /// </summary>
        public const string Stage1Desc5_GoUpAndKeepGoingUp = @"Stage1Desc5_GoUpAndKeepGoingUp";

        //Raptors
        public const string Stage_Raptors_Title1_RaptorMissilesInbound = @"Stage_Raptors_Title1_RaptorMissilesInbound";
        /// <summary>
        /// From the raptor stages to the end, every value equals its constant name exactly,
        /// underscores included. Pairs are still matched by number, so Title1 goes with Desc1.
        /// </summary>
        public const string Stage_Raptors_Desc1_BraceAndBank = @"Stage_Raptors_Desc1_BraceAndBank";

        public const string Stage_Raptors_Title2_YouKickedTheHornetsNest = @"Stage_Raptors_Title2_YouKickedTheHornetsNest";
        public const string Stage_Raptors_Desc2_AndTheyDontLookHappy = @"Stage_Raptors_Desc2_AndTheyDontLookHappy";

        public const string Stage_Raptors_Title3_HereComesTheCalvary = @"Stage_Raptors_Title3_HereComesTheCalvary";
        public const string Stage_Raptors_Desc3_BraceYourSelf = @"Stage_Raptors_Desc3_BraceYourSelf";

        //Space
        public const string Stage_Space_Title1_WelcomeToSpace = @"Stage_Space_Title1_WelcomeToSpace";
        public const string Stage_Space_Desc1_NewLifeGoalSurvive = @"Stage_Space_Desc1_NewLifeGoalSurvive";

        /// <summary>
        /// Both space titles end in WelcomeToSpace, but the Title1 and Title2 numbers keep the two
        /// keys distinct.
        /// </summary>
        public const string Stage_Space_Title2_WelcomeToSpace = @"Stage_Space_Title2_WelcomeToSpace";
        public const string Stage_Space_Desc2_YouGotOutOfDodge = @"Stage_Space_Desc2_YouGotOutOfDodge";

        //Mines
        public const string Stage_Mines_Title1_MinesDetected = @"Stage_Mines_Title1_MinesDetected";
        public const string Stage_Mines_Desc1_WatchYourStep = @"Stage_Mines_Desc1_WatchYourStep";

        /// <summary>
        /// The two mine titles both end in MinesDetected and are told apart only by their Title1
        /// and Title2 numbers.
        /// </summary>
        public const string Stage_Mines_Title2_MinesDetected = @"Stage_Mines_Title2_MinesDetected";
        public const string Stage_Mines_Desc2_BoomBalloonsInbound = @"Stage_Mines_Desc2_BoomBalloonsInbound";

        //Jets

        public const string Stage_Jets_Title1_FightersIncoming = @"Stage_Jets_Title1_FightersIncoming";
        /// <summary>
        /// The jet stage has a single Title and Desc pair, numbered 1.
        /// </summary>
        public const string Stage_Jets_Desc1_PunchIt = @"Stage_Jets_Desc1_PunchIt";

        //Cannons

        public const string Stage_Cannons_Title1_OrbitalCannons = @"Stage_Cannons_Title1_OrbitalCannons";
        /// <summary>
        /// The cannon stage also has a single pair. Its value equals the constant name, like every
        /// key from the raptor stages onward.
        /// </summary>
        public const string Stage_Cannons_Desc1_PewPewPewInbound = @"Stage_Cannons_Desc1_PewPewPewInbound";

        #endregion
    }
}
