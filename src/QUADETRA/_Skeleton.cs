// Skeleton: throwaway declarations so the build compiles while the real code is written (owner: quad). Delete as the real code lands.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using QUADETRA.QUADETRAEventerBus;
using QUADETRA.QUADETRANative;
#pragma warning disable
namespace QUADETRA.QUADETRAUtils
{
    public class SingletonGO<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance { get { throw null; } set { } }
    }
    public class Singleton<T>
    {
        public static T Instance { get { throw null; } set { } }
    }
    public class SyncObject<T> where T : UnityEngine.Object
    {
        public static T Instance { get { throw null; } set { } }
    }
    public class SettingsObject<T> where T : new()
    {
        public static T Instance { get { throw null; } set { } }
    }
    public class Utils
    {
        public static bool IsOnline { get { throw null; } set { } }
    }
}
namespace QUADETRA.QUADETRAEventerBus
{
    public interface IEventer
    {
        EventerType Type { get; }
    }
    public abstract class EventerHandler : MonoBehaviour
    {
        public abstract void HandleEventer(IEventer eventer);
    }
    public class EventerBus
    {
        public static EventerBus Instance { get { throw null; } set { } }
        public void FireEventer(IEventer eventer) { }
    }
}
namespace QUADETRA.QUADETRACockpit
{
    public class Cockpit
    {
        public static Cockpit Instance { get { throw null; } set { } }
        public static bool AdsFree { get { throw null; } set { } }
        public static event Action OnInitialized;
        public static event Action<int, string> OnProgress;
        public static void WillLeaveForActions() { }
        public static void WentOutForActions() { }
        public static void AdsFreeAcquired() { }
        public static void ShowNoConnectivityDialog(Action onClosed = null) { }
    }
    public class CockpitPrefs
    {
        public static string ReplaceMessageVars(string message) { throw null; }
    }
}
namespace QUADETRA.POAIAP
{
    public class IAP
    {
        public static void Purchase(IAPProductEnum product, Action<bool> onFinished) { }
        public static void RestoreIAP(Action<string> onProductRestored) { }
    }
    public class IAPAndroidProductIdDict
    {
        public static Dictionary<IAPProductEnum, string> ProductEnumToProductId;
    }
}
namespace QUADETRA.QUADETRAGifts
{
    public class GiftsFactory
    {
        public static GiftManager GetGiftManager(GiftsIdentifiers id) { throw null; }
    }
    public enum GiftsIdentifiers
    {
        Diamonds,
    }
    public class GiftManager
    {
        public bool IsGiftReady() { throw null; }
        public TimeSpan TimeLeftToGift() { throw null; }
        public void CollectGift() { }
    }
    public class GiftLocalNotificationExtension
    {
        public static event Action OnBeforePresentingDialog;
    }
}
namespace QUADETRA.QUADETRALogger
{
    public class Logger
    {
        public static void d(Logger.Type type, string message) { }
        public enum Type
        {
            Cockpit,
        }
    }
}
namespace QUADETRA.QUADETRANative
{
    public class DialogManager : MonoBehaviour
    {
        public void Dialog(string title, string message, string button0, string button1, DialogManager.OnDialogClosed callback) { }
        public delegate void OnDialogClosed(string buttonIndex);
    }
}
namespace QUADETRA.QUADETRAExtendedPlayerPrefs
{
    public class ExtendedPlayerPrefs
    {
        public static void EnableEncryption() { }
        public static void Flush() { }
        public static int GetInt(string key, int defaultValue) { throw null; }
        public static void SetInt(string key, int value) { }
        public static bool GetBool(string key, bool defaultValue) { throw null; }
        public static void SetBool(string key, bool value) { }
    }
    public class PrefsBackup
    {
        public PrefsBackup(Dictionary<string, PrefsBackupTypes> names) { }
        public void Backup() { }
        public void Restore() { }
    }
    public enum PrefsBackupTypes
    {
        INT,
        BOOL,
    }
}
public enum EventerType
{
    Tutorial,
    LevelStart,
    LevelEnd,
    NewHighScore,
    OrbCollected,
    OrbDestroyed,
    DiamondCollected,
    IceCollected,
    AchievementReached,
    PacManModeStart,
    PacManModeEnd,
    ColorChanged,
    DanceStopped,
    ChangeSpeed,
    WorldMelt,
    DisappearJelly,
    AllEnemiesKilled,
}
public enum IAPProductEnum
{
    RemoveAds,
    GemDoubler,
    PhillGates,
    Rodrigo,
    TwoLives,
    UnlockAll,
    Gems100,
    Gems250,
    Gems500,
    Gems1000,
}
