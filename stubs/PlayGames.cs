// Stand-in for the Prime31 Play Game Services plugin and its helpers (Utils, Etcetera, cloud
// messaging), which need a device and Google's servers. authenticate signs in the device's
// account that deviceAccountId and deviceAccountName give; with none set it fails with
// SIGN_IN_REQUIRED, and signInError makes it fail with that code. Results come through the
// engine's queue on a later frame, as the plugin's messages do.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class GPGPlayerInfo { public string playerId, name; }

public enum GPGLeaderboardTimeScope { AllTime }

public static class GPGManager
{
    public static Action<string> authenticationSucceededEvent, authenticationFailedEvent;
    public static Action userSignedOutEvent;
}

public static class PlayGameServices
{
    public static string deviceAccountId, deviceAccountName, signInError;
    static GPGPlayerInfo player;
    static Dictionary<string, long> bestScores = new Dictionary<string, long>();

    public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews)
        => Debug.Log("PlayGameServices.init: " + clientId);

    public static bool isSignedIn() => player != null;

    public static void authenticate() => Engine.Post(() =>
    {
        if (signInError != null || deviceAccountId == null)
        {
            GPGManager.authenticationFailedEvent?.Invoke(signInError ?? "SIGN_IN_REQUIRED");
            return;
        }
        player = new GPGPlayerInfo { playerId = deviceAccountId, name = deviceAccountName };
        GPGManager.authenticationSucceededEvent?.Invoke(player.playerId);
    });

    public static void signOut()
    {
        player = null;
        Engine.Post(() => GPGManager.userSignedOutEvent?.Invoke());
    }

    public static GPGPlayerInfo getLocalPlayerInfo() => player;

    public static void submitScore(string leaderboardId, long score)
    {
        bestScores[leaderboardId] = Math.Max(score, bestScores.GetValueOrDefault(leaderboardId, long.MinValue));
        Debug.Log("PlayGameServices.submitScore: " + leaderboardId + " " + score);
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
        => Debug.Log("Leaderboard " + leaderboardId + " (" + timeScope + "): best " + bestScores.GetValueOrDefault(leaderboardId));
}

/// <summary>A room keeps its settings and the messages sent to it.</summary>
public static class GPGMultiplayer
{
    public static string room;
    public static List<byte[]> messages = new List<byte[]>();

    public static void createRoomProgrammatically(int minAutoMatchPlayers, int maxAutoMatchPlayers, long exclusivePlayerBitMask, int variant)
    {
        room = minAutoMatchPlayers + "-" + maxAutoMatchPlayers + " players, bitmask " + exclusivePlayerBitMask + ", variant " + variant;
        messages.Clear();
        Debug.Log("GPGMultiplayer: room created, " + room);
    }

    public static void sendReliableRealtimeMessageToAll(byte[] message)
    {
        if (room != null) messages.Add(message);
        Debug.Log("GPGMultiplayer: sent to all " + BitConverter.ToString(message) + (room == null ? " (no room)" : ""));
    }

    public static void leaveRoom()
    {
        room = null;
        Debug.Log("GPGMultiplayer: left the room");
    }
}

public static class EtceteraAndroid
{
    public static void cancelAllNotifications() => Debug.Log("EtceteraAndroid: notifications cancelled");
}

public static class GoogleCloudMessaging
{
    public static void cancelAll() => Debug.Log("GoogleCloudMessaging: notifications cancelled");
}

namespace Prime31
{
    public static class Utils
    {
        public static void logObject(object obj) => Debug.Log(JsonSerializer.Serialize(obj, new JsonSerializerOptions { IncludeFields = true }));
    }
}
