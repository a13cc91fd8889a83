/*
 * Thin static wrapper over the Play Games plugin: init sets it up with the game's Android id, and
 * the sign-in, score and leaderboard calls pass straight through, while room and messaging calls
 * go to the multiplayer plugin. Both message senders broadcast reliably to every participant, with
 * text encoded as UTF-8 first, and cancelMatchMaking and leaveRoom make the same call.
 */
using System.Text;
using UnityEngine;

public class GameServicesHelper : MonoBehaviour {

    public static void init()
    {
        PlayGameServices.init(GameConstants.GAMESERVICES_ANDROID_ID, true, true, true);
    }

    public static bool isAuthenticated()
    {

        return PlayGameServices.isSignedIn();
        
    }

    public static void authenticate()
    {
        PlayGameServices.authenticate();

    }

    public static void createRoomProgrammatically(int minPlayers, int maxPlayers, int typeOfPlayer, int roomType)

    {
        GPGMultiplayer.createRoomProgrammatically(minPlayers, maxPlayers, typeOfPlayer, roomType);
    }

    public static void cancelMatchMaking()

    {
       
        GPGMultiplayer.leaveRoom();
    }

  

    public static void sendTextMessage(string str)
    {
        // The receiver has to decode these bytes as UTF-8 to get the same string back.
        var bytes = System.Text.Encoding.UTF8.GetBytes(str);
        GPGMultiplayer.sendReliableRealtimeMessageToAll(bytes);
    }


    public static void sendNonTextMessage(byte[] bytes)
    {
        GPGMultiplayer.sendReliableRealtimeMessageToAll(bytes);
    }

    public static void leaveRoom()
    {
        GPGMultiplayer.leaveRoom();

    }

    public static void submitScore(string leaderboardId, int score)
    {
        PlayGameServices.submitScore(leaderboardId, score);
    }

    public static void showLeaderboard(string leaderboardId)
    {
        PlayGameServices.showLeaderboard(leaderboardId, GPGLeaderboardTimeScope.AllTime);
    }

}
