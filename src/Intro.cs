/*
 * Runs the intro screen. On the first visit it shows a splash for three seconds of unscaled time,
 * while a coroutine fetches remote JSON settings into GameConstants static fields, turns prizes
 * on, and then tries Google Play Games sign-in if prizes are off. A successful sign-in loads the
 * local player's id, name and thumbnail, sends data through sendEmail, and then shows the continue
 * button and the sign-out sprite. GameConstants is the state shared with other screens:
 * autoSignIn, prizesActive, the frequencies and the profile image. TapToContinue logs the player's
 * coin bracket and loads MainMenu.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using System.Linq;

public class Intro : MonoBehaviour {
	
	public UISprite gSigninSprite;
	public UISprite gSignOutSprite;
	public UIButton tapContinue;
	public GameObject splashScreen;
	public PNS pns;
	public GameObject ExitPopUp;
	public GameObject NoNetPopUp;
	public GameObject UpdateGPGSPopup;

	public SendEmailData sendEmail;
	public PrizesSignIn prizeSignIn;

	/// <summary>
	/// Seconds left on the splash; Update counts it down only while the splash still has to be
	/// shown.
	/// </summary>
	private float splashTimer = 3.0f;

	/// <summary>
	/// Static request flag; Update reads it once, shows the sign-out sprite if the player is
	/// authenticated, and clears it.
	/// </summary>
	public static bool bShowSignin = false;

	// Use this for initialization
	void Awake () {
		// SplashScreen.splashShown is static, so the splash shows on the first load of this scene
		// and is hidden when the scene is loaded again.
		if(!SplashScreen.splashShown){
			splashScreen.SetActive(true);
		}else{
			splashScreen.SetActive(false);
		}
		// The settings fetch starts in Awake so the request is already running while the splash is
		// on screen.
		StartCoroutine(FetchInterstitFreq());

		GameServicesHelper.init();
		MoPubHelper.hideBanner ();
	}

	void Start () {
		FlurryHelper.startSession ();
		FlurryHelper.setLogEnabled (false);
	
		if(GameConstants.soundsEnabled)
			SoundManager.PlayMainScore();
		else
			SoundManager.Mute();

		// Daily rewards are set up and checked on every entry to the intro screen, before any
		// pending notifications are cancelled.
		time_daily.dailyrewards_initial ();
		time_daily.check ();
		EtceteraAndroid.cancelAllNotifications();

		GoogleCloudMessaging.cancelAll(); 
		// Hide all popups
		ExitPopUp.gameObject.SetActive(false);
		NoNetPopUp.gameObject.SetActive(false);
	
		 //Hide default MoPub Banner on Splash Screen
		MoPubHelper.hideBanner ();

		// Hide all Sign in/out sprite 
		gSigninSprite.gameObject.SetActive(false);
		gSignOutSprite.gameObject.SetActive(false);

		//Check if auto sign in is required
		if(GameConstants.autoSignIn){
			// Auto sign-in can start here and again at the end of FetchInterstitFreq;
			// AutoAuthenticate removes its handlers before adding them, so each handler is
			// attached only once.
			AutoAuthenticate();
		}
		// The Play Services update popup is hidden last, after the sign-in attempt has started;
		// only authenticationFailedEvent shows it again.
		UpdateGPGSPopup.gameObject.SetActive(false);
	}

	void OnEnable(){
	}

	void OnDestroy()
	{
		// remove all the event handlers
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.userSignedOutEvent -= userSignedOutEvent;
	}

	public void TapToContinue() {

		// Resets the redirect marker before MainMenu loads, so the menu opens in its default
		// state.
		MainMenuManager.isRedirect = 0;

		Dictionary<string, string> myParams = new Dictionary<string, string>();
		// Buckets the coin balance for analytics; for example 10000 gives "5001 to 10000", 751
		// gives "751 to 2000", 350 gives "350" and 0 gives "349 and Less".
		if(GameConstants.MyCoins > 10000){
			myParams.Add("Coin Balance", "10,000+");
		} else if(GameConstants.MyCoins > 5000 && GameConstants.MyCoins <= 10000){
			myParams.Add("Coin Balance", "5001 to 10000");
		} else if(GameConstants.MyCoins > 2000 && GameConstants.MyCoins <= 5000){
			myParams.Add("Coin Balance", "2001 to 5000");
		} else if(GameConstants.MyCoins > 750 && GameConstants.MyCoins <= 2000){
			myParams.Add("Coin Balance", "751 to 2000");
		} else if(GameConstants.MyCoins > 350 && GameConstants.MyCoins <= 750){
			myParams.Add("Coin Balance", "351 to 750");
		} else if(GameConstants.MyCoins == 350){
			myParams.Add("Coin Balance", "350");
		} else if(GameConstants.MyCoins < 350){
			myParams.Add("Coin Balance", "349 and Less");
		}
			
		FlurryHelper.logEventWithParameters ("Start Game", myParams, false);
		Application.LoadLevel("MainMenu");

	}

	public void MoreGames(){

		// Offline, no link is opened and the no-internet popup is shown instead.
		if(Application.internetReachability != NetworkReachability.NotReachable) {
			GameConstants.isBadgeClcked = true;
			Dictionary<string, string> myParams = new Dictionary<string, string>();
			myParams.Add("Source", "Intro Screen");
			FlurryHelper.logEventWithParameters("More Games", myParams, false);
			Application.OpenURL(GameConstants.moreGamesURL);
		} else {
			NoNetPopUp.gameObject.SetActive(true);
			FlurryHelper.logEvent("No Internet Popup", false);
		}

	}
	
	/// <summary>
	/// If the player is already authenticated, the UI switches at once, as GetMyImage does after a
	/// fresh sign-in, but player info and the thumbnail are not loaded again.
	/// </summary>
	void AutoAuthenticate(){
		if (!GameServicesHelper.isAuthenticated())
		{
			// Handlers are added before authenticate() so that a quick callback is not missed, and
			// removed first so that a second call does not add them twice. Each handler removes
			// itself when it fires, and OnDestroy removes any that are left.
			GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
			GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += authenticationFailedEvent;
			GameServicesHelper.authenticate();
		}else{
			gSigninSprite.gameObject.SetActive(false);
			gSignOutSprite.gameObject.SetActive(true);
			tapContinue.gameObject.SetActive(true);
			Dictionary<string, string> myParams = new Dictionary<string, string>();
			myParams.Add("Source", "Auto Sign in");
			FlurryHelper.logEventWithParameters("Google Sign In - Gameplay", myParams, false);
		}
	}

	public void GPlusSignin(){

		// With no connection the button does nothing, and no popup is shown.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			if(!PlayGameServices.isSignedIn()){
				GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
				GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
				GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
				GPGManager.authenticationFailedEvent += authenticationFailedEvent;
				PlayGameServices.authenticate ();
				Dictionary<string, string> myParams = new Dictionary<string, string>();
				myParams.Add("Source", "Home Screen Button");
				FlurryHelper.logEventWithParameters("Google Sign In - Gameplay", myParams, false);
			}else{
				// Signing out also turns auto sign-in off, so the next launch does not sign in
				// again by itself.
				GameConstants.autoSignIn = false;

				GPGManager.userSignedOutEvent -= userSignedOutEvent;
				GPGManager.userSignedOutEvent += userSignedOutEvent;
				PlayGameServices.signOut ();
				// The sprites are switched right away; userSignedOutEvent sets the same state when
				// the callback arrives.
				gSigninSprite.gameObject.SetActive(true);
				gSignOutSprite.gameObject.SetActive(false);
				FlurryHelper.logEvent("Google Sign Out - Gameplay", false);
			}
		}
	}
	
	private void authenticationSucceededEvent(string param = null)
	{
		// A successful sign-in sets autoSignIn, so Start signs in again automatically on later
		// visits.
		GameConstants.autoSignIn = true;
		Debug.Log( "authenticationSucceededEvent: " + param );

		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		
		StartCoroutine(GetMyImage());
	}
	
	private void authenticationFailedEvent( string error )
	{
		GameConstants.autoSignIn = false;
		Debug.Log("authenticationFailedEvent: " + error);
		// Only this error text shows the update popup; any other failure just reveals the continue
		// button.
		if(error.Contains("SERVICE_VERSION_UPDATE_REQUIRED")) {
			UpdateGPGSPopup.gameObject.SetActive (true);
			FlurryHelper.logEvent("Play Services Pop up shown", false);
		}
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		// On failure the player can still continue without signing in.
		tapContinue.gameObject.SetActive(true);
	}
	
	private void userSignedOutEvent()
	{
		GameConstants.autoSignIn = false;

		Debug.Log( "userSignedOutEvent" );
		gSigninSprite.gameObject.SetActive(true);
		gSignOutSprite.gameObject.SetActive(false);
		FlurryHelper.logEvent("Google Sign Out - Gameplay", false);
	}
	
	/// <summary>
	/// Loads the player's thumbnail by player id. The continue button and the sign-out sprite are
	/// switched whether or not the request succeeds.
	/// </summary>
	private IEnumerator GetMyImage() {


		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		Utils.logObject(playerInfo);
		
		// The player id is stored before the request because the request URL is built from it.
		GameConstants.MyPlayerID = playerInfo.playerId;
		GameConstants.myName = playerInfo.name;
		
			Debug.Log ("MyPlayerID: " + GameConstants.MyPlayerID);
			
			WWW req = new WWW ("http://picasaweb.google.com/data/entry/api/user/" + GameConstants.MyPlayerID + "?alt=json");
			yield return req;
			
			Debug.Log ("JSON: " + req.text);
			if(req.error == null) {
				Hashtable reqData = MiniJSONModified.jsonDecode (req.text) as Hashtable;
				Hashtable entryData = reqData ["entry"] as Hashtable;
				
				Hashtable result = entryData ["gphoto$thumbnail"] as Hashtable;
				
				// The thumbnail is kept as a WWW in GameConstants so other screens can read its
				// texture once it has loaded; the coroutine waits for that download before
				// sendEmail.SendMyData runs.
				GameConstants.MyProfileImg = new WWW (result ["$t"].ToString ());
				
				GameConstants.myProfileImgLink = result ["$t"].ToString ();
				Debug.Log ("LINK: " + GameConstants.myProfileImgLink);
				yield return GameConstants.MyProfileImg;


				sendEmail.SendMyData();
			}
			
			tapContinue.gameObject.SetActive (true);
			
			gSigninSprite.gameObject.SetActive (false);
			gSignOutSprite.gameObject.SetActive (true);
	}
	
	private IEnumerator FetchInterstitFreq() {
		
		// If the request fails, nothing in the success branch runs and all settings keep their
		// current values, but prizes are still activated and the sign-in check below still runs.
		WWW req = new WWW(GameConstants.Inters_Freq_Link);
		yield return req;

		if(req.error == null) {
			Hashtable reqData = MiniJSONModified.jsonDecode (req.text) as Hashtable;
			Hashtable result = reqData != null ? reqData ["result"] as Hashtable : null;
			Hashtable extras = result != null ? result["extras"] as Hashtable : null;
			Hashtable prizes = result != null ? result ["prizes"] as Hashtable : null;

			if(result != null) {
				// TryParse writes its out value even when it fails, so only a parsed value is
				// stored in intersFrequency; for example " 4 " becomes 4 after Trim.
				int newFreq = GameConstants.intersFrequency;

				if(result ["interstitial_freq "] != null) {
					bool isInt = int.TryParse(result ["interstitial_freq "].ToString().Trim(), out newFreq);
					if(isInt) {
						GameConstants.intersFrequency = newFreq;
						Debug.Log("New Freq is " + GameConstants.intersFrequency);
					}
				}

				// Any value other than the empty string turns prizes on; no prizes object turns them off.
				if(prizes != null && prizes["prize_popup"] != string.Empty){
					GameConstants.prizesActive=true;
					Debug.Log ("bPrizesActive" + GameConstants.prizesActive);
				}else{
					GameConstants.prizesActive=false;
					Debug.Log ("bPrizesActive" + GameConstants.prizesActive);
				}
					
				
			}
		


			// The multiplier is reset to its default on every successful fetch, so a missing or
			// unparsable "practice_coins" value restores the default rather than keeping an older
			// value.
			GameConstants.PracticeModeCoinMultiplier = GameConstants.DEFAULT_PRACTICE_MODE_COIN_MULTIPLIER;
			if(extras!=null){
				Debug.Log("PracticeModeCoins: " + extras["practice_coins"]);

				int newMultiplier = GameConstants.PracticeModeCoinMultiplier;
				Debug.Log("NewMultiplier stored: " + newMultiplier);
				if(extras ["practice_coins"] != null) {
					bool isInt = int.TryParse(extras ["practice_coins"].ToString().Trim(), out newMultiplier);
					Debug.Log("Practise"+isInt);
					if(isInt) {
						GameConstants.PracticeModeCoinMultiplier = newMultiplier;
						Debug.Log("New Coins Multiplier is " + GameConstants.PracticeModeCoinMultiplier);
					}
				}
			}

			// Rematch frequency follows the same rule: default first, then the parsed
			// "rematch_freq" value if it is a valid integer.
			GameConstants.BotRematchFrequency = GameConstants.DEFAULT_BOT_REMATCH_FREQUENCY;
			if(extras!=null){
				Debug.Log("BotRematchFreq: " + extras["rematch_freq"]);

				int newRematchFreq = GameConstants.BotRematchFrequency;
				Debug.Log("BotRematchFreq  stored: " + newRematchFreq);
				if(extras ["rematch_freq"] != null) {
					bool isInt = int.TryParse(extras ["rematch_freq"].ToString().Trim(), out newRematchFreq);
					Debug.Log("Rematch"+isInt);
					if(isInt) {
						GameConstants.BotRematchFrequency = newRematchFreq;
						Debug.Log("New Bot Rematch Freq is " + GameConstants.BotRematchFrequency);
					}
				}
			}
			



		}

		// Prizes are activated after prizesActive has its final value for this fetch.
		prizeSignIn.ActivatePrizes ();
		

		if (!GameConstants.prizesActive) {
			//To confirm the prizes BOOL was properly considered as true or false before signing IN 
			AutoAuthenticate();		
		}
	}
	
	///////////////////////////////////////////
	// GOOGLE PLAY GAMES
	///////////////////////////////////////////
	
	private void profilePhotoLoaded( string path )
	{
		Debug.Log( "profilePhotoLoadedEvent: " + path );
	}
	
	
	private void profilePhotoFailed( string error )
	{
		Debug.Log( "profilePhotoFailedEvent: " + error );
		// A failed photo clears the shared image so no stale texture is used.
		GameConstants.MyProfileImg = null;
	}
	
	/// <summary>
	/// Loads a profile image from the given path into the same shared fields as GetMyImage, then
	/// reveals the continue button.
	/// </summary>
	private IEnumerator GetGCImage(string path) {
		Debug.Log("Load Game Center image : " + path);
		GameConstants.MyProfileImg = new WWW(path);
		GameConstants.myProfileImgLink = path;
		yield return GameConstants.MyProfileImg;
		tapContinue.gameObject.SetActive(true );
	}

	void DestroySS () {
		splashScreen.SetActive(false);
		// Any exception from setting the static flag is swallowed, so the splash object is still
		// deactivated.
		try {
			SplashScreen.splashShown = true;
		}catch(Exception){
		}
	}

	void Update () {
		
		if(splashTimer >= 0) {
			// The countdown pauses while the splash object or its instance is missing; unscaled
			// time keeps it running when timeScale is zero.
			if(splashScreen != null && SplashScreen.instance != null && !SplashScreen.splashShown) {
				if(!splashScreen.activeSelf)
					splashScreen.SetActive(true);

				splashTimer -= Time.unscaledDeltaTime;
				if(splashTimer <= 0.0f)
					DestroySS();
			}

		}


		// The banner is hidden on every frame, so any banner shown while this screen is open is
		// removed within a frame.
		MoPubHelper.hideBanner ();
		
		if(Input.GetKeyUp(KeyCode.Escape)){
			// The Escape key resets the stored "PnsUrl" preference to 0 before the exit popup
			// opens.
			PlayerPrefs.SetInt("PnsUrl",0);
			FlurryHelper.logEvent("Show Exit Form", false);
			ExitPopUp.gameObject.SetActive(true);
		}
		
		if(bShowSignin) {
			if(GameServicesHelper.isAuthenticated()) {
				gSignOutSprite.gameObject.SetActive(true);
			}
			bShowSignin = false;
		}
	}

	public void exitGame(){
		ExitPopUp.gameObject.SetActive(false);
		Application.Quit();
	}
	
	public void DontexitGame(){
		ExitPopUp.gameObject.SetActive(false);
	}

	public void CloseNetPopUp() {
			NoNetPopUp.SetActive(false);
	}

	public void UpdateGPGSNow() {
		FlurryHelper.logEvent("Play Services update requested", false);
		UpdateGPGSPopup.SetActive (false);
		// Opens the Play Services store page, then quits so the game restarts after the update.
		Application.OpenURL ("market://details?id=com.google.android.gms");
		Application.Quit ();
	}

	void ReportScores(){

	}
	
}
