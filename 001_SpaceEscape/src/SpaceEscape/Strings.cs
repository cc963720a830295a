/*
 * Localisation keys for the network play-mode menu entries.
 */
namespace SpaceEscape
{
    /// <summary>Localisation keys of the network menu.</summary>
    public static class Strings
    {
        public const string SinglePlayer = "Network/PlayMode/SinglePlayer";
        /// <summary>
        /// Three of the five keys come from PZBLocKeys members, which must be compile-time
        /// constants for these const fields to build.
        /// </summary>
        public const string AutoJoin = PZBLocKeys.Network_PlayMode_Online;
        public const string InviteFriend = "Network/PlayMode/InviteFriend";
        public const string LANGame = PZBLocKeys.Network_PlayMode_LAN;
        public const string Back = PZBLocKeys.Menu_Action_Back;
    }
}
