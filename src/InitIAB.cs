/*
 * Starts Google Play billing and, once billing reports support, queries seven products to see
 * which the user already owns, so that one of them can set GameConstants.RemoveAds to 1. Each
 * handler removes its own event pair as soon as it runs, so a later billing or inventory event
 * does not trigger it again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;


public class InitIAB : MonoBehaviour
{

    void Start()
    {
        // The handlers are attached before IAP.init so a support result raised during
        // initialisation is not missed.
        GoogleIABManager.billingSupportedEvent += HandlebillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += HandlebillingNotSupportedEvent;
        IAP.init("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
    }

    void HandlebillingSupportedEvent()
    {
        GoogleIABManager.billingNotSupportedEvent -= HandlebillingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent -= HandlebillingSupportedEvent;


        string[] skus = { "9e5359ed95a245989e9091af976bd88c", "69961144de1649a397e03fb6b559317b", "2864f8b005f24dcbbd2fb4bf37df9c63", "016d03f48d3b45edb0eb48a2e78f230e", "b80fbd61e7a440c1948dace58d59346f", "6d7a292ceefd46b1b7c87cf9361b1aec", "6abdd71baf634754960250e744ef1713" };
        GoogleIAB.queryInventory(skus);

        GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
    }



    void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

        Debug.Log(string.Format("queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count));
        Prime31.Utils.logObject(purchases);
        Prime31.Utils.logObject(skus);


        // Only ownership counts here: any owned purchase whose productId equals the last SKU in
        // the query list sets RemoveAds to 1, and nothing here sets it back to 0 when that
        // purchase is absent.
        for (int i = 0; i < purchases.Count; i++)
        {
            if (purchases.ElementAt(i).productId == "6abdd71baf634754960250e744ef1713")
            {
                GameConstants.RemoveAds = 1;

            }



        }
    }



    void queryInventoryFailedEvent(string error)
    {
        GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;

        Debug.Log("queryInventoryFailedEvent: " + error);
    }


    void HandlebillingNotSupportedEvent(string obj)
    {
        // When billing is not supported the flow ends here, and no inventory query is made.
        GoogleIABManager.billingNotSupportedEvent -= HandlebillingNotSupportedEvent;
        GoogleIABManager.billingSupportedEvent -= HandlebillingSupportedEvent;
    }
    void Update()
    {

    }
}
