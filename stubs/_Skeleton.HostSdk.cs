// Skeleton (owner: sdk): the SDK stand-ins' device side and the billing API POAIAP uses (see /work/CONTRACT.md). Replace with the real code.
using System;
using System.Collections.Generic;
#pragma warning disable
public static class AdScreen
{
    public static string Showing { get { throw null; } }
    public static void Close(bool watched = true) { }
}
public static class NativeDialog
{
    public static string Current { get { throw null; } }
    public static void Show(string title, string message, string[] buttons, Action<int> onClosed) { }
    public static void Answer(int button) { }
}
namespace Prime31
{
    public class GooglePurchase
    {
        public string productId;
    }
    public static partial class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string> purchaseFailedEvent;
        public static event Action<List<GooglePurchase>> queryInventorySucceededEvent;
        public static event Action<string> queryInventoryFailedEvent;
        public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static event Action<string> consumePurchaseFailedEvent;
    }
    public static partial class GoogleIABDevice
    {
        public static void MarkPaid(string sku) { }
    }
}
