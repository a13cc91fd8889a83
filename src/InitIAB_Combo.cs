/*
 * Fetches store details for seven product ids and copies each returned price string into
 * GameConstants and into a shared price list, along with the currency code. QueryProducts is
 * static and returns at once; the prices arrive later in the callback, where
 * StoreHelper.isProductListFetched records whether any products came back.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class InitIAB_Combo : MonoBehaviour
{



    /// <summary>
    /// Holds prices in the order the store returned them, not the order of the skus array, so an
    /// index does not name a product.
    /// </summary>
    public static List<string> dynamicPriceList = new List<string>();
    public static string dynamicCurrency;

    void Start()
    {
        // Capacity only reserves room; the list still starts empty, and Clear in QueryProducts
        // keeps that capacity.
        dynamicPriceList.Capacity = 7;
    }

    public static void QueryProducts()
    {

        string[] skus = { "9e5359ed95a245989e9091af976bd88c", "69961144de1649a397e03fb6b559317b", "2864f8b005f24dcbbd2fb4bf37df9c63", "016d03f48d3b45edb0eb48a2e78f230e", "b80fbd61e7a440c1948dace58d59346f", "6d7a292ceefd46b1b7c87cf9361b1aec", "6abdd71baf634754960250e744ef1713" };



        // The skus array is passed twice, as both id-list arguments, and the lambda runs when the
        // request completes.
        IAP.requestProductData(skus, skus, productList =>
        {
            Prime31.Utils.logObject(productList);

            if (productList != null && productList.Count > 0)
            {

                // product list is now populated
                Debug.Log("Product list received. " + productList.Count + " Products found.");
                StoreHelper.isProductListFetched = true;
                // The currency is taken from the first product only.
                dynamicCurrency = productList[0].currencyCode;
                GameConstants.DynamicCurrencyCode = dynamicCurrency;


                // Clearing first makes a repeated query replace the list rather than add to it,
                // and Insert at i on the cleared list acts like Add, so three products fill
                // indexes 0, 1 and 2.
                dynamicPriceList.Clear();
                for (int i = 0; i < productList.Count; i++)
                {
                    dynamicPriceList.Insert(i, productList[i].price);

                    // A returned id that matches none of the seven leaves every GameConstants
                    // price unchanged but is still added to dynamicPriceList.
                    if ((productList[i].productId == "9e5359ed95a245989e9091af976bd88c"))
                        GameConstants.DynamicPrice_10000Coins = productList[i].price;

                    else if ((productList[i].productId == "69961144de1649a397e03fb6b559317b"))
                        GameConstants.DynamicPrice_30000Coins = productList[i].price;

                    else if ((productList[i].productId == "2864f8b005f24dcbbd2fb4bf37df9c63"))
                        GameConstants.DynamicPrice_50000Coins = productList[i].price;

                    else if ((productList[i].productId == "6abdd71baf634754960250e744ef1713"))
                        GameConstants.DynamicPrice_RM = productList[i].price;

                    else if ((productList[i].productId == "016d03f48d3b45edb0eb48a2e78f230e"))
                        GameConstants.DynamicPrice_5Spins = productList[i].price;

                    else if ((productList[i].productId == "b80fbd61e7a440c1948dace58d59346f"))
                        GameConstants.DynamicPrice_12Spins = productList[i].price;

                    else if ((productList[i].productId == "6d7a292ceefd46b1b7c87cf9361b1aec"))
                        GameConstants.DynamicPrice_30Spins = productList[i].price;

                    Debug.Log(GameConstants.DynamicCurrencyCode + " " + dynamicPriceList[i] + " " + productList[i].productId + " " + productList[i].price);

                }
            }
            else
            {
                Debug.Log("Product list is null");
                // A null or empty result marks the list as not fetched and keeps any earlier prices.
                StoreHelper.isProductListFetched = false;
            }

        });

    }



    // Update is called once per frame
    void Update()
    {

    }
}
