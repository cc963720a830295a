// Stand-in for the VerticesEngine game engine: ads and in-app purchases (no store behind them).
using System;
using System.Collections.Generic;

namespace VerticesEngine.Monetization.Ads
{
    public interface vxIAdProvider { }

    /// <summary>The local ad provider: nothing is shown, each request is recorded.</summary>
    public class vxAdProvider : vxIAdProvider { }

    public class vxBannerAd
    {
        public bool IsVisible { get; private set; }
        public void Show() { IsVisible = true; vxConsole.WriteLine("Ad: banner shown"); }
        public void Hide() { IsVisible = false; vxConsole.WriteLine("Ad: banner hidden"); }
    }

    /// <summary>
    /// Plain stand-in for the ad service: banner and interstitial calls are recorded; a reward ad
    /// completes at the next frame and raises RewardReceived.
    /// </summary>
    public static class vxAdManager
    {
        public static vxIAdProvider Provider { get; set; }
        public static vxBannerAd BannerAd { get; } = new vxBannerAd();
        public static int InterstitialsShown { get; private set; }
        public static bool IsInterstitialLoaded { get; private set; }
        public static event Action<string, int> RewardReceived;
        static bool isRewardPending;

        public static void InitSettings(string appId, bool isTestMode) => vxConsole.WriteLine("Ad: settings " + appId);
        public static void InitBanner(string id) => BannerAd.Show();
        public static void InitInterstitialAd(string id) => IsInterstitialLoaded = true;
        public static void InitRewardAd(string id) { }
        public static void LoadInterstitialAd() => IsInterstitialLoaded = true;

        public static void ShowInterstitial()
        {
            InterstitialsShown++;
            vxConsole.WriteLine("Ad: interstitial shown");
        }

        public static void ShowRewardAd()
        {
            isRewardPending = true;
            vxConsole.WriteLine("Ad: reward ad shown");
        }

        internal static void Update()
        {
            if (!isRewardPending)
                return;
            isRewardPending = false;
            RewardReceived?.Invoke("reward", 1);
        }
    }
}

namespace VerticesEngine.Monetization.Purchases
{
    public enum vxInAppProductType { Consumeable, NonConsumeable, Durable, Subscription }

    public class vxInAppProduct
    {
        public vxInAppProductType Type { get; }
        public string Name { get; }
        public string Id { get; }
        public bool IsPurchased { get; internal set; }

        public vxInAppProduct(string productName, vxInAppProductType productType, vxPlatformString platformId) : this(productType, productName, platformId) { }

        public vxInAppProduct(vxInAppProductType type, string name, vxPlatformString productId)
        {
            Type = type;
            Name = name;
            Id = productId.Value;
        }
    }

    public class vxInAppPurchaseEventArgs : EventArgs
    {
        public vxInAppProduct Product { get; }
        public string Message { get; }
        public vxInAppPurchaseEventArgs(vxInAppProduct product, string message) { Product = product; Message = message; }
    }

    /// <summary>
    /// Stand-in for the store's billing: every product answers unpaid and PurchaseItem ends in
    /// OnPurchaseError. Only CompletePurchase, the store's answer, marks a product bought; nothing
    /// in the program calls it (tests do).
    /// </summary>
    public class vxInAppProductManager
    {
        public static vxInAppProductManager Instance { get; } = new vxInAppProductManager();
        readonly Dictionary<object, vxInAppProduct> products = new Dictionary<object, vxInAppProduct>();

        public event EventHandler<vxInAppPurchaseEventArgs> OnPurchased;
        public event EventHandler<vxInAppPurchaseEventArgs> OnPurchaseRestored;
        public event EventHandler<vxInAppPurchaseEventArgs> OnPurchaseError;

        public void AddProduct(object key, vxInAppProduct product) => products[key] = product;

        public vxInAppProduct GetProduct(object key) =>
            products.TryGetValue(key, out var product) ? product : products[key] = new vxInAppProduct(vxInAppProductType.NonConsumeable, key.ToString(), new vxPlatformString(key.ToString(), key.ToString()));

        public void PurchaseItem(object key)
        {
            var product = GetProduct(key);
            vxConsole.WriteLine("Purchase requested: " + product.Id);
            OnPurchaseError?.Invoke(this, new vxInAppPurchaseEventArgs(product, "Purchasing is not available"));
        }

        public void CompletePurchase(object key, bool isRestored = false)
        {
            var product = GetProduct(key);
            product.IsPurchased = true;
            var args = new vxInAppPurchaseEventArgs(product, "Purchased");
            (isRestored ? OnPurchaseRestored : OnPurchased)?.Invoke(this, args);
        }
    }
}
