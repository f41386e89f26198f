// Stand-in for the Prime31 Google In-App Billing plugin, written for this project; not the library's code.
// No store here: init reports billing supported, purchases answer unpaid (purchaseFailedEvent) unless a
// test sets GoogleIAB.TestPays; events arrive at the next frame, as the store's answers come back through the phone.
using System;
using System.Collections.Generic;
using System.Text;

public static class GoogleIAB
{
    // Test switch: when true, purchaseProduct succeeds instead of answering unpaid. Only tests set it.
    public static bool TestPays = false;

    // Purchases made (while TestPays) and not yet consumed.
    private static readonly List<GooglePurchase> owned = new List<GooglePurchase>();
    private static int orderSeq;

    /// <summary>
    /// The publicKey argument is ignored, so no purchase signature is ever checked against it, and
    /// billing is always reported as supported. The Prime31 plugin instead passes the key to the
    /// billing setup to verify purchases.
    /// </summary>
    public static void init(string publicKey)
    {
        EngineHost.Driver.Later(() => GoogleIABManager.BillingSupported());
    }

    public static void queryInventory(string[] skus)
    {
        List<GooglePurchase> purchases = new List<GooglePurchase>();
        foreach (GooglePurchase p in owned)
            if (Array.IndexOf(skus, p.productId) >= 0) purchases.Add(p);
        // The SKU details list is always empty here, whereas the plugin fills it with the store's
        // title, price and type for each requested SKU.
        EngineHost.Driver.Later(() => GoogleIABManager.QueryInventorySucceeded(purchases, new List<GoogleSkuInfo>()));
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        if (!TestPays)
        {
            EngineHost.Driver.Later(() => GoogleIABManager.PurchaseFailed("unpaid"));
            return;
        }
        orderSeq++;
        GooglePurchase p = new GooglePurchase();
        p.packageName = "com.standin.game";
        p.orderId = "TEST." + orderSeq;
        p.productId = sku;
        p.developerPayload = developerPayload;
        p.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        p.purchaseState = GooglePurchase.GooglePurchaseState.Purchased;
        p.purchaseToken = "token." + orderSeq;
        p.type = "inapp";
        // The signature is a fixed string, not one that Google Play makes over originalJson, so it
        // will not verify against a real public key.
        p.signature = "TESTSIGNATURE";
        p.originalJson = "{\"orderId\":\"" + p.orderId + "\",\"packageName\":\"" + p.packageName + "\",\"productId\":\"" + p.productId
            + "\",\"purchaseTime\":" + p.purchaseTime + ",\"purchaseState\":0,\"developerPayload\":\"" + p.developerPayload
            + "\",\"purchaseToken\":\"" + p.purchaseToken + "\"}";
        owned.Add(p);
        EngineHost.Driver.Later(() => GoogleIABManager.PurchaseAwaitingVerification(p.originalJson, p.signature));
        EngineHost.Driver.Later(() => GoogleIABManager.PurchaseSucceeded(p));
    }

    public static void consumeProduct(string sku)
    {
        GooglePurchase p = owned.Find(x => x.productId == sku);
        if (p == null)
        {
            EngineHost.Driver.Later(() => GoogleIABManager.ConsumeFailed("item not owned: " + sku));
            return;
        }
        owned.Remove(p);
        EngineHost.Driver.Later(() => GoogleIABManager.ConsumeSucceeded(p));
    }
}

public static class GoogleIABManager
{
#pragma warning disable CS0067 // raised only by a real store
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;
    public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
#pragma warning restore CS0067

    internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
    internal static void QueryInventorySucceeded(List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
    internal static void PurchaseAwaitingVerification(string data, string signature) { if (purchaseCompleteAwaitingVerificationEvent != null) purchaseCompleteAwaitingVerificationEvent(data, signature); }
    internal static void PurchaseSucceeded(GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
    internal static void PurchaseFailed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
    internal static void ConsumeSucceeded(GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
    internal static void ConsumeFailed(string error) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error); }
}

public class GooglePurchase
{
    public enum GooglePurchaseState { Purchased }

    public string packageName;
    public string orderId;
    public string productId;
    public string developerPayload;
    public string type;
    public long purchaseTime;
    public GooglePurchaseState purchaseState;
    public string purchaseToken;
    public string signature;
    public string originalJson;

    public override string ToString()
    {
        return "<GooglePurchase> packageName: " + packageName + ", orderId: " + orderId + ", productId: " + productId
            + ", developerPayload: " + developerPayload + ", purchaseToken: " + purchaseToken + ", purchaseState: " + purchaseState
            + ", purchaseTime: " + purchaseTime;
    }
}

public class GoogleSkuInfo
{
    public string title;
    public string price;
    public string type;
    public string productId;

    public override string ToString()
    {
        return "<GoogleSkuInfo> title: " + title + ", price: " + price + ", type: " + type + ", productId: " + productId;
    }
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj)
        {
            StringBuilder sb = new StringBuilder();
            System.Collections.IEnumerable list = obj as System.Collections.IEnumerable;
            if (list != null && !(obj is string))
            {
                sb.Append('[');
                bool first = true;
                foreach (object o in list) { if (!first) sb.Append(", "); first = false; sb.Append(o); }
                sb.Append(']');
            }
            else sb.Append(obj == null ? "null" : obj.ToString());
            UnityEngine.Debug.Log(sb.ToString());
        }
    }
}
