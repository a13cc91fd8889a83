/*
 * Tests the store's billing components through the statics that SceneTest resets before each test:
 * payment SDK set-up and the purchase JSON, keeping only the first payment instance, the ownership
 * check that sets RemoveAds, and the price query that fills one price constant per pack. Each test
 * loads the Store scene with one component, advances frames with Engine.Frame so frame-driven work
 * runs, then asserts on static fields or the captured log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
    /// <summary>
    /// This id is reused by the purchase, ownership and price tests; in the price test it is the
    /// seventh SKU, so its price must land in DynamicPrice_RM.
    /// </summary>
    const string RemoveAdsProduct = "6abdd71baf634754960250e744ef1713";

    [Fact]
    public void PaymentSdkSetUpWithItsKeysAndPurchaseSentAsJson()
    {
        var store = Load<InAppBilling9Games>("Store");
        // Loading alone is expected to initialise the SDK; the exact string comparison fixes both
        // the key order and the absence of spaces.
        Assert.Equal("{\"appId\":\"YOUR_APP_ID\",\"privateKey\":\"YOUR_PRIVATE_KEY\",\"publicKey\":\"YOUR_PUBLIC_KEY\"}", SDKUnityCore.initParams);
        store.PurchaseItem(RemoveAdsProduct);
        Assert.Equal("{\"appName\":\"India vs Pakistan\",\"productId\":\"" + RemoveAdsProduct + "\"}", SDKUnityCore.payParams);
        // Sending a purchase does not remove ads by itself; RemoveAds stays 0 until ownership is
        // reported.
        Assert.Equal(0, GameConstants.RemoveAds);
    }

    [Fact]
    public void OnlyTheFirstPaymentInstanceIsKeptAndTheSdkIsSetUpOnAndroidOnly()
    {
        // The platform is set before either load, so initParams staying null shows that set-up is
        // skipped away from Android.
        Application.platform = RuntimePlatform.IPhonePlayer;
        var first = Load<InAppBilling9Games>("Store");
        var second = Load<InAppBilling9Games>("MainMenu");
        Assert.Same(first, InAppBilling9Games.instance);
        // The bool cast is Unity's object test, so false for the second instance means it was
        // destroyed while the first survives.
        Assert.True((bool)first);
        Assert.False((bool)second);
        Assert.Null(SDKUnityCore.initParams);
    }

    [Fact]
    public void OwnedRemoveAdsProductRemovesAds()
    {
        GoogleIAB.own(RemoveAdsProduct);
        Load<InitIAB>("Store");
        Engine.Frame(2);
        Assert.Equal(1, GameConstants.RemoveAds);
    }

    [Fact]
    public void NothingOwnedOrNoBillingKeepsAds()
    {
        Load<InitIAB>("Store");
        Engine.Frame(2);
        // With nothing owned, the log reports a purchase count of zero.
        Assert.Contains("total purchases: 0", log.ToString());
        Assert.Equal(0, GameConstants.RemoveAds);

        // Even an owned product must keep ads when billing is unsupported; the log is cleared so
        // the missing queryInventory refers only to the second load.
        GoogleIAB.own(RemoveAdsProduct);
        GoogleIAB.billingUnsupported = true;
        log.GetStringBuilder().Clear();
        Load<InitIAB>("Store");
        Engine.Frame(2);
        Assert.DoesNotContain("queryInventory", log.ToString());
        Assert.Equal(0, GameConstants.RemoveAds);
    }

    [Fact]
    public void QueryProductsSavesEachPackPrice()
    {
        string[] skus = { "9e5359ed95a245989e9091af976bd88c", "69961144de1649a397e03fb6b559317b", "2864f8b005f24dcbbd2fb4bf37df9c63", "016d03f48d3b45edb0eb48a2e78f230e", "b80fbd61e7a440c1948dace58d59346f", "6d7a292ceefd46b1b7c87cf9361b1aec", RemoveAdsProduct };
        // Each SKU's price is its index, so every price constant shows which SKU filled it; for
        // example "3" must come from the fourth SKU and land in DynamicPrice_5Spins.
        IAP.catalogue = Write("catalogue.json", "[" + string.Join(",", skus.Select((sku, i) => "{\"productId\":\"" + sku + "\",\"price\":\"" + i + "\",\"currencyCode\":\"INR\"}")) + "]");
        Load<InitIAB_Combo>("Store");
        InitIAB_Combo.QueryProducts();
        Engine.Frame(1);
        Assert.True(StoreHelper.isProductListFetched);
        Assert.Equal("INR", GameConstants.DynamicCurrencyCode);
        Assert.Equal(new[] { "0", "1", "2", "3", "4", "5", "6" }, new[] { GameConstants.DynamicPrice_10000Coins, GameConstants.DynamicPrice_30000Coins,
            GameConstants.DynamicPrice_50000Coins, GameConstants.DynamicPrice_5Spins, GameConstants.DynamicPrice_12Spins, GameConstants.DynamicPrice_30Spins, GameConstants.DynamicPrice_RM });
    }

    [Fact]
    public void NoProductListMarksItNotFetched()
    {
        // This starts as true, so the false afterwards shows that a query with no catalogue clears
        // the flag.
        StoreHelper.isProductListFetched = true;
        Load<InitIAB_Combo>("Store");
        InitIAB_Combo.QueryProducts();
        Engine.Frame(1);
        Assert.False(StoreHelper.isProductListFetched);
    }
}
