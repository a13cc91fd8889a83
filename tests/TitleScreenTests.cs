/*
 * Tests the title scene, Intro loaded together with SplashScreen, through the statics, log and
 * served files that SceneTest provides. It covers splash timing, start-up audio and popups,
 * parsing of the remote settings response, the Play Games sign-in flows, the coin bucket sent on
 * continue, the More Games link and the exit prompt. Settings are served at
 * GameConstants.Inters_Freq_Link, and frames are advanced so the request and the sign-in callbacks
 * resolve before the assertions run.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TitleScreenTests : SceneTest
{
    const string Account = "112233445566";

    /// <summary>
    /// Calling this twice in one test reloads the scene while the statics persist, which is how the
    /// once-per-run and second-start cases are exercised.
    /// </summary>
    static Intro Title() => Load<Intro>("Intro", typeof(SplashScreen));

    /// <summary>
    /// Wraps the given JSON in a top-level result object before serving it.
    /// </summary>
    void ServeSettings(string result) => Serve(GameConstants.Inters_Freq_Link, "{\"result\":" + result + "}");

    [Fact]
    public void SplashShowsOncePerRunForThreeUnscaledSeconds()
    {
        // With timeScale at 0, scaled time stands still, so hiding after 190 frames shows the
        // splash counts unscaled time; the 170/190 split brackets the three-second mark.
        Time.timeScale = 0;
        var intro = Title();
        Engine.Frame(170);
        Assert.True(intro.splashScreen.activeSelf);
        Engine.Frame(20);
        Assert.False(intro.splashScreen.activeSelf);

        // A second title load in the same run must not show the splash again.
        Assert.False(Title().splashScreen.activeSelf);
    }

    [Fact]
    public void StartUpPlaysThemeOrMutesAndHidesPopups()
    {
        // A stored date far in the past makes the daily reward due on start-up.
        PlayerPrefs.SetString("DailyRewardDate", "2000-01-01");
        var intro = Title();
        Assert.Contains("playing MainScore", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("DailyRewardDue"));
        Assert.Contains("EtceteraAndroid: notifications cancelled", log.ToString());
        Assert.False(MoPubHelper.bannerShown);
        Assert.All(new[] { intro.ExitPopUp, intro.NoNetPopUp, intro.UpdateGPGSPopup, intro.gSigninSprite.gameObject, intro.gSignOutSprite.gameObject },
            popup => Assert.False(popup.activeSelf));

        // With sounds off, no track is played and the listener volume is 0.
        GameConstants.soundsEnabled = false;
        log.GetStringBuilder().Clear();
        Title();
        Assert.DoesNotContain("playing", log.ToString());
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void SettingsSetFrequenciesAndPrizesWithoutSignIn()
    {
        // The interstitial key is sent with a trailing space, as the settings reader expects it.
        ServeSettings("{\"interstitial_freq \":\"5\",\"prizes\":{\"prize_popup\":\"on\"},\"extras\":{\"practice_coins\":\"3\",\"rematch_freq\":\"4\"}}");
        var prizes = Title().prizeSignIn;
        // The popup is hidden first, so being active afterwards shows that "on" turned it on.
        prizes.prizePopup.SetActive(false);
        Engine.Frame(3);
        Assert.Equal(5, GameConstants.intersFrequency);
        Assert.Equal(3, GameConstants.PracticeModeCoinMultiplier);
        Assert.Equal(4, GameConstants.BotRematchFrequency);
        Assert.True(prizes.prizePopup.activeSelf);
        Assert.DoesNotContain("authenticationFailedEvent", log.ToString());
    }

    [Fact]
    public void SettingsThatAreNoIntegersOrMissingGiveDefaultsAndAFailedRequestChangesNothing()
    {
        // Non-default values are seeded so the assertions show what the response changed: "often"
        // leaves intersFrequency at 7, "2.5" is not an integer and resets the multiplier to its
        // default, the missing rematch_freq resets to its default, and an empty prize_popup turns
        // prizes off.
        GameConstants.intersFrequency = 7;
        GameConstants.PracticeModeCoinMultiplier = GameConstants.BotRematchFrequency = 9;
        ServeSettings("{\"interstitial_freq \":\"often\",\"prizes\":{\"prize_popup\":\"\"},\"extras\":{\"practice_coins\":\"2.5\"}}");
        Title();
        Engine.Frame(3);
        Assert.Equal(7, GameConstants.intersFrequency);
        Assert.Equal(GameConstants.DEFAULT_PRACTICE_MODE_COIN_MULTIPLIER, GameConstants.PracticeModeCoinMultiplier);
        Assert.Equal(GameConstants.DEFAULT_BOT_REMATCH_FREQUENCY, GameConstants.BotRematchFrequency);
        Assert.False(GameConstants.prizesActive);
        Assert.Contains("authenticationFailedEvent: SIGN_IN_REQUIRED", log.ToString());

        GameConstants.PracticeModeCoinMultiplier = GameConstants.BotRematchFrequency = 9;
        // A response without extras resets both values to their defaults.
        ServeSettings("{\"prizes\":{\"prize_popup\":\"\"}}");
        Title();
        Engine.Frame(1);
        Assert.Equal(GameConstants.DEFAULT_PRACTICE_MODE_COIN_MULTIPLIER, GameConstants.PracticeModeCoinMultiplier);
        Assert.Equal(GameConstants.DEFAULT_BOT_REMATCH_FREQUENCY, GameConstants.BotRematchFrequency);

        GameConstants.PracticeModeCoinMultiplier = 9;
        GameConstants.prizesActive = true;
        // With no served folder the request fails: the multiplier keeps 9 and the earlier
        // prizesActive still shows the popup.
        WWW.folder = null;
        var prizes = Title().prizeSignIn;
        prizes.prizePopup.SetActive(false);
        Engine.Frame(1);
        Assert.Equal(9, GameConstants.PracticeModeCoinMultiplier);
        Assert.True(prizes.prizePopup.activeSelf);
    }

    [Fact]
    public void AutoSignInAfterSettingsLoadsPlayerAndPicture()
    {
        // The picture lookup is served under the account id, so the profile link can only come
        // from that response.
        PlayGameServices.deviceAccountId = Account;
        PlayGameServices.deviceAccountName = "Alexander";
        Serve("http://picasaweb.google.com/data/entry/api/user/" + Account, "{\"entry\":{\"gphoto$thumbnail\":{\"$t\":\"http://example.com/me.jpg\"}}}");
        var intro = Title();
        intro.tapContinue.gameObject.SetActive(false);
        // Six frames cover the settings request, the sign-in and the picture request.
        Engine.Frame(6);
        Assert.Equal(Account, GameConstants.MyPlayerID);
        Assert.Equal("Alexander", GameConstants.myName);
        Assert.Equal("http://example.com/me.jpg", GameConstants.myProfileImgLink);
        Assert.True(intro.tapContinue.gameObject.activeSelf);
        Assert.True(intro.gSignOutSprite.gameObject.activeSelf);
        // The profile is logged as one query with id, name and image in that order.
        Assert.Contains("id=" + Account + "&name=Alexander&image=http://example.com/me.jpg", log.ToString());
    }

    [Fact]
    public void SignInWithoutPictureStillShowsContinueAndSignOut()
    {
        PlayGameServices.deviceAccountId = Account;
        // With no picture served, the sign-in must still complete, and Continue and sign-out still
        // show.
        WWW.folder = null;
        var intro = Title();
        intro.tapContinue.gameObject.SetActive(false);
        Engine.Frame(4);
        Assert.Equal(Account, GameConstants.MyPlayerID);
        Assert.True(intro.tapContinue.gameObject.activeSelf);
        Assert.True(intro.gSignOutSprite.gameObject.activeSelf);
    }

    [Fact]
    public void FailedSignInShowsUpdatePromptOnlyForServiceUpdate()
    {
        // autoSignIn starts true so the failure is seen to clear it.
        GameConstants.autoSignIn = true;
        PlayGameServices.signInError = "SERVICE_VERSION_UPDATE_REQUIRED";
        var intro = Title();
        intro.tapContinue.gameObject.SetActive(false);
        Engine.Frame(1);
        Assert.False(GameConstants.autoSignIn);
        Assert.True(intro.UpdateGPGSPopup.activeSelf);
        Assert.True(intro.tapContinue.gameObject.activeSelf);
        intro.UpdateGPGSNow();
        Assert.False(intro.UpdateGPGSPopup.activeSelf);
        // The store page must open before the application quits.
        Assert.Contains("Application.OpenURL: market://details?id=com.google.android.gms\nApplication.Quit", log.ToString());

        // Any other error is only logged and leaves the update popup hidden.
        PlayGameServices.signInError = "NETWORK_ERROR";
        intro = Title();
        Engine.Frame(2);
        Assert.Contains("authenticationFailedEvent: NETWORK_ERROR", log.ToString());
        Assert.False(intro.UpdateGPGSPopup.activeSelf);
    }

    [Fact]
    public void SignInButtonSignsInAndOutOnlyWithNetwork()
    {
        PlayGameServices.deviceAccountId = Account;
        GameConstants.prizesActive = true;
        // Offline, pressing the button must not sign in.
        Application.internetReachability = NetworkReachability.NotReachable;
        var intro = Title();
        intro.GPlusSignin();
        Engine.Frame(2);
        Assert.False(PlayGameServices.isSignedIn());

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        intro.GPlusSignin();
        Engine.Frame(1);
        Assert.True(PlayGameServices.isSignedIn());
        Assert.True(GameConstants.autoSignIn);

        // A press while signed in signs out, clears autoSignIn and swaps the sign-in sprites.
        intro.GPlusSignin();
        Engine.Frame(1);
        Assert.False(PlayGameServices.isSignedIn());
        Assert.False(GameConstants.autoSignIn);
        Assert.True(intro.gSigninSprite.gameObject.activeSelf);
        Assert.False(intro.gSignOutSprite.gameObject.activeSelf);
        Assert.Contains("userSignedOutEvent", log.ToString());
    }

    [Fact]
    public void ContinueLogsCoinBucketAndOpensMainMenu()
    {
        // A non-zero redirect value must be reset to 0 on continue.
        MainMenuManager.isRedirect = 5;
        GameConstants.MyCoins = 800;
        Title().TapToContinue();
        Assert.Equal("Start Game", FlurryHelper.events[FlurryHelper.events.Count - 1]);
        // 800 coins falls in the 751 to 2000 bucket.
        Assert.Equal("751 to 2000", FlurryHelper.lastParameters["Coin Balance"]);
        Assert.Equal(0, MainMenuManager.isRedirect);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CoinBucketEdges()
    {
        var intro = Title();
        // The edges: 350 has a bucket of its own, 349 is below it, 10000 is still in 5001 to 10000
        // and only 10001 reaches the top bucket.
        var buckets = new Dictionary<int, string> {
            { 349, "349 and Less" }, { 350, "350" }, { 351, "351 to 750" }, { 750, "351 to 750" }, { 751, "751 to 2000" },
            { 2000, "751 to 2000" }, { 5000, "2001 to 5000" }, { 10000, "5001 to 10000" }, { 10001, "10,000+" } };
        foreach (var bucket in buckets)
        {
            GameConstants.MyCoins = bucket.Key;
            intro.TapToContinue();
            Assert.Equal(bucket.Value, FlurryHelper.lastParameters["Coin Balance"]);
        }
    }

    [Fact]
    public void MoreGamesOpensLinkOnlineElseNoNetworkPopup()
    {
        var intro = Title();
        intro.MoreGames();
        Assert.Contains("Application.OpenURL: " + GameConstants.moreGamesURL, log.ToString());
        Application.internetReachability = NetworkReachability.NotReachable;
        intro.MoreGames();
        // Exactly one "More Games" event means the offline call did not log one.
        Assert.Single(FlurryHelper.events, "More Games");
        Assert.True(intro.NoNetPopUp.activeSelf);
        intro.CloseNetPopUp();
        Assert.False(intro.NoNetPopUp.activeSelf);
    }

    [Fact]
    public void EscapeShowsExitPrompt()
    {
        // Escape is expected to reset PnsUrl to 0.
        PlayerPrefs.SetInt("PnsUrl", 1);
        var intro = Title();
        Engine.Release(KeyCode.Escape);
        Engine.Frame(1);
        Assert.True(intro.ExitPopUp.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("PnsUrl"));
        // Closing the prompt without exiting must not quit; exitGame then closes it and quits.
        intro.DontexitGame();
        Assert.False(intro.ExitPopUp.activeSelf);
        Assert.DoesNotContain("Quit", log.ToString());

        Engine.Release(KeyCode.Escape);
        Engine.Frame(1);
        intro.exitGame();
        Assert.False(intro.ExitPopUp.activeSelf);
        Assert.Contains("Application.Quit", log.ToString());
    }
}
