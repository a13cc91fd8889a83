// Stand-in for the Prime31 Google Play billing plugin, which needs the store. The store answers
// unpaid: nothing is owned unless a test's own call (own) says so. Billing is unsupported where
// billingUnsupported says so; prices come from the catalogue file that IAP.catalogue names
// (JSON: productId, price, currencyCode), or null with none (the store not reached). Results come
// through the engine's queue on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public class GooglePurchase { public string productId; }
public class GoogleSkuInfo { }
public class IAPProduct { public string productId, price, currencyCode; }

public static class GoogleIABManager
{
    public static Action billingSupportedEvent;
    public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent;
    public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
}

public static class GoogleIAB
{
    public static bool billingUnsupported;
    internal static bool setUp;
    static List<string> owned = new List<string>();

    /// <summary>Only a test's own call makes a product owned.</summary>
    internal static void own(string productId) => owned.Add(productId);

    public static void queryInventory(string[] skus)
    {
        Debug.Log("GoogleIAB.queryInventory: " + string.Join(", ", skus));
        Engine.Post(() =>
        {
            if (!setUp) GoogleIABManager.queryInventoryFailedEvent?.Invoke("billing is not set up");
            else GoogleIABManager.queryInventorySucceededEvent?.Invoke(owned.Intersect(skus).Select(p => new GooglePurchase { productId = p }).ToList(), new List<GoogleSkuInfo>());
        });
    }
}

public static class IAP
{
    public static string catalogue;

    public static void init(string androidPublicKey) => Engine.Post(() =>
    {
        if (GoogleIAB.billingUnsupported)
        {
            GoogleIABManager.billingNotSupportedEvent?.Invoke("billing is not supported");
            return;
        }
        GoogleIAB.setUp = true;
        GoogleIABManager.billingSupportedEvent?.Invoke();
    });

    public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
    {
        var found = catalogue == null ? null : JsonSerializer.Deserialize<List<IAPProduct>>(File.ReadAllText(catalogue), new JsonSerializerOptions { IncludeFields = true })
            .Where(p => androidSkus.Contains(p.productId)).ToList();
        Engine.Post(() => completionHandler(found));
    }
}
