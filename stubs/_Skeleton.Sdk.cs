// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: sdk). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
#pragma warning disable
namespace Prime31
{
    public class FlurryAnalytics
    {
        public static void logEvent(string eventName) { }
    }
    public class GoogleIAB
    {
        public static void consumeProduct(string sku) { }
        public static void purchaseProduct(string sku) { }
        public static void queryInventory(string[] skus) { }
    }
}
namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId) { }
        public event EventHandler<EventArgs> AdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
        public event EventHandler<EventArgs> AdOpened;
        public event EventHandler<EventArgs> AdClosing;
        public event EventHandler<EventArgs> AdClosed;
        public event EventHandler<EventArgs> AdLeftApplication;
        public void LoadAd(AdRequest request) { }
        public bool IsLoaded() { throw null; }
        public void Show() { }
    }
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { throw null; }
        }
    }
    public class AdFailedToLoadEventArgs : System.EventArgs
    {
    }
}
namespace OnePF
{
    public class OpenIAB
    {
        public static void mapSku(string sku, string storeName, string storeSku) { }
        public static void init(Options options) { }
        public static void queryInventory() { }
        public static void restoreTransactions() { }
        public static void purchaseProduct(string sku, string developerPayload) { }
        public static void consumeProduct(Purchase purchase) { }
    }
    public class OpenIABEventManager
    {
        public static event Action billingSupportedEvent;
        public static event Action<string> billingNotSupportedEvent;
        public static event Action<Inventory> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<Purchase> purchaseSucceededEvent;
        public static event Action<int, string> purchaseFailedEvent;
        public static event Action<Purchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
        public static event Action<string> transactionRestoredEvent;
        public static event Action<string> restoreFailedEvent;
    }
    public class OpenIAB_iOS
    {
        public const string STORE = default;
    }
    public class OpenIAB_Android
    {
        public const string STORE_GOOGLE = default;
    }
    public class Options
    {
        public string[] prefferedStoreNames;
        public OptionsVerifyMode verifyMode;
        public SearchStrategy storeSearchStrategy;
        public Dictionary<string, string> storeKeys;
    }
    public enum OptionsVerifyMode
    {
        VERIFY_EVERYTHING,
    }
    public enum SearchStrategy
    {
        INSTALLER_THEN_BEST_FIT,
    }
    public class Inventory
    {
        public bool HasPurchase(string sku) { throw null; }
    }
    public class Purchase
    {
        public string Sku { get { throw null; } set { } }
    }
}
namespace AppTrackerUnitySDK
{
    public class AppTrackerAndroid
    {
        public static event Action<string> onModuleCachedEvent;
        public static event Action<string> onModuleClickedEvent;
        public static event Action<string> onModuleClosedEvent;
        public static event Action<string, string, bool> onModuleFailedEvent;
        public static void startSession(string apiKey) { }
        public static void loadModule(string placement) { }
        public static void loadModuleToCache(string placement) { }
        public static bool isAdReady(string placement) { throw null; }
    }
}
namespace Selmeto
{
    public static class SelmetoNamespacePlaceholder
    {
    }
}
public class SecurePlayerPrefs
{
    public static void SetInt(string key, int value, string password) { }
    public static int GetInt(string key, int defaultValue, string password) { throw null; }
}
public class SqliteDatabase
{
    public SqliteDatabase(string dbName) { }
    public DataTable ExecuteQuery(string query) { throw null; }
    public void ExecuteNonQuery(string query) { }
}
public class DataTable
{
    public List<string> Columns { get { throw null; } set { } }
    public List<DataRow> Rows { get { throw null; } set { } }
    public DataRow this[int row] { get { throw null; } }
    public bool IsEmpty() { throw null; }
}
public class DataRow : Dictionary<string, object>
{
}
public class SqliteException : System.Exception
{
}
public class ObjectPool
{
    public static GameObject Spawn(GameObject prefab) { throw null; }
    public static GameObject Spawn(GameObject prefab, Vector3 position) { throw null; }
    public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position) { throw null; }
}
public static class ObjectPoolExtensions
{
    public static GameObject Spawn(this GameObject prefab, Vector3 position) { throw null; }
    public static void Recycle(this GameObject obj) { }
}
public class FlurryAnalytics
{
    public static FlurryAnalytics Instance() { throw null; }
    public void LogEvent(string eventName) { }
    public void LogEvent(string eventName, string[] parameters, bool timed) { }
    public static void logEvent(string eventName) { }
    public static void logEvent(string eventName, bool isTimed) { }
}
public class AppsFlyer
{
    public static void setAppsFlyerKey(string key) { }
    public static void setAppID(string appId) { }
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }
}
public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message) { throw null; }
}
public class ProductExistsPlug
{
    public static bool CheckIsGameExist(string packageName) { throw null; }
}
public class MoPub
{
    public static void createBanner(string adUnitId, MoPubAdPosition position) { }
    public static void destroyBanner() { }
    public static void requestInterstitialAd(string adUnitId, string keywords) { }
    public static void showInterstitialAd(string adUnitId) { }
}
public class MoPubManager
{
    public static event Action<float> onAdLoadedEvent;
    public static event Action onAdFailedEvent;
    public static event Action onAdClickedEvent;
    public static event Action onAdExpandedEvent;
    public static event Action onAdCollapsedEvent;
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialDismissedEvent;
    public static event Action onInterstitialClickedEvent;
}
public enum MoPubAdPosition
{
    BottomCenter,
}
public class InMobiAndroid
{
    public static void init(string appId, object options) { }
    public static void loadInterstitial(string appId) { }
    public static string getInterstitialState() { throw null; }
    public static void showInterstitial() { }
}
public class InMobiAndroidManager
{
    public static event Action onShowInterstitialScreenEvent;
    public static event Action<IMErrorCode> onInterstitialFailedEvent;
    public static event Action onDismissInterstitialScreenEvent;
    public static event Action onLeaveApplicationEvent;
}
public enum IMErrorCode
{
}
public class Supersonic
{
    public static SupersonicIAgent Agent { get { throw null; } set { } }
}
public interface SupersonicIAgent
{
    void start();
    void onPause();
    void onResume();
    void initRewardedVideo(string appKey, string userId);
    bool isRewardedVideoAvailable();
    void showRewardedVideo();
}
public class SupersonicEvents
{
    public static event Action onRewardedVideoInitSuccessEvent;
    public static event Action<SupersonicError> onRewardedVideoInitFailEvent;
    public static event Action onRewardedVideoAdOpenedEvent;
    public static event Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;
    public static event Action<bool> onVideoAvailabilityChangedEvent;
    public static event Action onVideoStartEvent;
    public static event Action onVideoEndEvent;
}
public class SupersonicError
{
}
public class SupersonicPlacement
{
}
