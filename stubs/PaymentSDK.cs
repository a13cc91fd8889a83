// Stand-in for the payment SDK's Unity bridge (SDKUnityCore), which needs the device: it prints and
// keeps what it is sent. No purchase is ever completed.
using UnityEngine;

public static class SDKUnityProtocolKeys
{
    public const string APP_ID = "appId", PRI_KEY = "privateKey", PUB_KEY = "publicKey", APP_NAME = "appName", PRODUCT_ID = "productId";
}

public static class SDKUnityCore
{
    public static string initParams, payParams;

    public static void init(string param)
    {
        initParams = param;
        Debug.Log("SDKUnityCore.init: " + param);
    }

    public static void pay(string info)
    {
        payParams = info;
        Debug.Log("SDKUnityCore.pay: " + info + " (no purchase completed)");
    }
}
