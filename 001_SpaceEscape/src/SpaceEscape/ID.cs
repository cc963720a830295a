using Microsoft.Xna.Framework;
#if ANDROID
using Plugin.InAppBilling;
#endif
using VerticesEngine;
using VerticesEngine.Profile;
using VerticesEngine.Stats;
using VerticesEngine.UI.Controls;
using VerticesEngine.UI.MessageBoxs;
using static Microsoft.Xna.Framework.MathHelper;

namespace SpaceEscape
{
    /// <summary>
    /// Store, ad, leaderboard and purchase identifiers used across the game.
    /// </summary>
    public static class ID
    {
        public static string StoreId => "com.zentero.spacemisslerunlite";

        public static string AdAppId => "YOUR_ADMOB_APP_ID";

        public static string AdBannerId => "YOUR_ADMOB_BANNER_ID";

        public static string AdInterstitialId => "YOUR_ADMOB_INTERSTITIAL_ID";

        public static string AdRewardId => "YOUR_ADMOB_REWARD_ID";

        public static string GlobalLeaderboardAltitude => "highest_altitude";

        public static string GlobalLeaderboardScore => "highest_score";

        public static string LevelScoreID => "CgkIhvuekeEIEAIQDA";

        public static string InsaneAltitudeleaderBoardID => "CgkIhvuekeEIEAIQEA";

        /// <summary>
        /// A const so it can be compared with purchase ids. It must match the productId registered
        /// in InitInAppProducts.
        /// </summary>
        public const string IAP_REMOVE_ADS = "pzb_single_remove_ads";
    }
}
