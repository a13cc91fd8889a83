using UnityEngine;

/// <summary>
/// Game-wide settings and state shared between scenes.
/// </summary>
public class GameConstants {

	/// <summary>
	/// Used when the server's practice_coins is missing or not an integer, such as "2.5".
	/// </summary>
	public const int DEFAULT_PRACTICE_MODE_COIN_MULTIPLIER = 1;
	/// <summary>
	/// Used when the server's rematch_freq is missing or not an integer.
	/// </summary>
	public const int DEFAULT_BOT_REMATCH_FREQUENCY = 2;

	// Server links and IDs of your own.
	public static string Inters_Freq_Link = "http://example.com/YOUR_SETTINGS_LINK";
	public static string moreGamesURL = "http://example.com/YOUR_MORE_GAMES_LINK";
	public static string SendData_Link = "http://example.com/YOUR_PLAYER_DATA_LINK";
	public static string GAMESERVICES_ANDROID_ID = "YOUR_GAMESERVICES_ANDROID_ID";

	public static bool soundsEnabled = true;
	public static bool autoSignIn = false;
	public static bool isBadgeClcked = false;
	public static bool isPaused = false;
	public static bool prizesActive = false;

	/// <summary>
	/// Kept as it is when the server value is not an integer.
	/// </summary>
	public static int intersFrequency = 3;
	public static int PracticeModeCoinMultiplier = DEFAULT_PRACTICE_MODE_COIN_MULTIPLIER;
	public static int BotRematchFrequency = DEFAULT_BOT_REMATCH_FREQUENCY;
	/// <summary>
	/// Stays 0 until the remove-ads product is found owned, then becomes 1.
	/// </summary>
	public static int RemoveAds = 0;

	public static string MyPlayerID = "";
	public static string myName = "";
	public static string myProfileImgLink = "";
	public static WWW MyProfileImg;
	public static int MyCoins = 0;
	public static int MyXPLevel = 1;
	public static int MyXPPoints = 0;

	/// <summary>
	/// In the tests, 1 is practice, 2 is multiplayer and 3 is the bot match.
	/// </summary>
	public static int gameModeID = 1;
	/// <summary>
	/// Loading a multiplayer or bot gameplay sets this to 1, and practice sets it to 0.
	/// </summary>
	public static int ExhaustGameplaysNumbers = 0;
	public static string oppName = "";
	public static WWW OpponentProfileImg;
	public static int OppXPLevel = 1;
	public static int OppCoins = 0;

	/// <summary>
	/// Filled by InitIAB_Combo.QueryProducts from the store's product list.
	/// </summary>
	public static string DynamicCurrencyCode = "";
	public static string DynamicPrice_10000Coins = "";
	public static string DynamicPrice_30000Coins = "";
	public static string DynamicPrice_50000Coins = "";
	public static string DynamicPrice_RM = "";
	public static string DynamicPrice_5Spins = "";
	public static string DynamicPrice_12Spins = "";
	public static string DynamicPrice_30Spins = "";
}
