using UnityEngine;

/// <summary>
/// The splash shown over the title screen; shown once per app run.
/// </summary>
public class SplashScreen : MonoBehaviour {

	public static bool splashShown = false;
	public static SplashScreen instance;

	void Awake () {
		instance = this;
	}
}
