/*
 * Fixed identifiers for the store product and for ad placements. Each is a read-only static
 * property returning a constant string, so call sites read the values through ID rather than
 * embedding them.
 */
using Newtonsoft.Json;

namespace ChaoticWorkshop.SDK
{
    public static class ID
    {
        public static string StoreLiteVersion
        {
            get
            {
                return "com.zentero.chaoticworkshoplite";
            }
        }
        public static string StoreFullVersion
        {
            get
            {
                return "com.zentero.chaoticworkshoplite";
            }
        }


        public static string AdAppId
        {
            get
            {
                return "YOUR_ADMOB_APP_ID";
            }
        }
        public static string AdIDBanner
        {
            get
            {
                return "YOUR_ADMOB_BANNER_ID";
            }
        }
        public static string AdIDInterstitial
        {
            get
            {
                return "YOUR_ADMOB_INTERSTITIAL_ID";
            }
        }

    }
}
