// Stand-in for the Android native plugin: in-app billing that answers unpaid unless a test pays the next purchase.
using System;
using System.Collections.Generic;

public class BillingPurchase { public string packageName; }

public class BillingResult
{
    public BillingPurchase purchase;
    public BillingResult(BillingPurchase purchase) { this.purchase = purchase; }
}

public class AndroidInAppPurchaseManager
{
    public static AndroidInAppPurchaseManager Client { get; private set; } = new AndroidInAppPurchaseManager();
    public static event Action<BillingResult> ActionProductPurchased;

    internal static void Reset() { Client = new AndroidInAppPurchaseManager(); ActionProductPurchased = null; }

    public readonly List<string> products = new List<string>();
    public bool connected;
    public string lastRequestedSKU;
    private bool payNext;

    public void AddProduct(string SKU) { if (!products.Contains(SKU)) products.Add(SKU); }
    public void Connect() { connected = true; }

    /// <summary>Test-only: the next Purchase(SKU) succeeds once.</summary>
    public void PayNextPurchaseForTest() { payNext = true; }

    /// <summary>
    /// No Google Play purchase dialog opens here, as it does in the real plugin; nothing answers a
    /// request unless a test has arranged payment.
    /// </summary>
    public void Purchase(string SKU)
    {
        lastRequestedSKU = SKU;
        if (!payNext) return;
        payNext = false;
        ActionProductPurchased?.Invoke(new BillingResult(new BillingPurchase { packageName = SKU }));
    }
}
