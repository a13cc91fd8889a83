// Stand-ins for the analytics (Flurry) and ads (MoPub) plugins, which need their services: they
// print and keep what they are given.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryHelper
{
    public static List<string> events = new List<string>();
    public static Dictionary<string, string> lastParameters;

    public static void startSession() => Debug.Log("Flurry: session started");
    public static void setLogEnabled(bool enabled) => Debug.Log("Flurry: log enabled " + enabled);

    /// <summary>
    /// isTimed is ignored in this stub, so no timed event is begun, unlike Flurry, which times such
    /// an event until it is ended.
    /// </summary>
    public static void logEvent(string eventName, bool isTimed)
    {
        events.Add(eventName);
        Debug.Log("Flurry: event " + eventName);
    }

    public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
    {
        lastParameters = parameters;
        events.Add(eventName);
        Debug.Log("Flurry: event " + eventName + " " + string.Join(", ", parameters));
    }
}

public static class MoPubHelper
{
    public static bool bannerShown = true;

    public static void hideBanner()
    {
        if (bannerShown) Debug.Log("MoPub: banner hidden");
        bannerShown = false;
    }
}
