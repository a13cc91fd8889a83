/*
 * Keeps one persistent billing object that initialises a payment SDK and starts purchases by
 * product id. initSDK runs from Start and does nothing off Android. Both calls hand the SDK a JSON
 * object string built from a string dictionary of protocol keys.
 */
using MiniJSON;
using System.Collections.Generic;
using UnityEngine;

public class InAppBilling9Games : MonoBehaviour
{
    public static InAppBilling9Games instance;
    private string appName = "India vs Pakistan";

    void Awake()
    {
        // The first copy becomes instance, and later copies, such as one in a scene loaded again,
        // destroy themselves so only one survives across scene loads.
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        initSDK();
    }
    // Update is called once per frame
    void Update()
    {

    }

    void initSDK()
    {

        Debug.Log("Start InitSDK!");
        if (UnityEngine.Application.platform != RuntimePlatform.Android)
            return;
        // id of your app
        string appId = "YOUR_APP_ID";
        //your private key
        string privateKey = "YOUR_PRIVATE_KEY";
        //your public key.
        string publicKey = "YOUR_PUBLIC_KEY";

        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add(SDKUnityProtocolKeys.APP_ID, appId);
        dict.Add(SDKUnityProtocolKeys.PRI_KEY, privateKey);
        dict.Add(SDKUnityProtocolKeys.PUB_KEY, publicKey);
        Debug.Log("dict " + dict);
        // The SDK receives the three entries as one serialized JSON object string rather than as
        // separate arguments.
        string param = Json.Serialize(dict);
        SDKUnityCore.init(param);
    }


    public void PurchaseItem(string productID)
    {
        Dictionary<string, string> param = new Dictionary<string, string>();
        param.Add(SDKUnityProtocolKeys.APP_NAME, appName);
        param.Add(SDKUnityProtocolKeys.PRODUCT_ID, productID);
        string info = Json.Serialize(param);
        SDKUnityCore.pay(info);
    }

}
