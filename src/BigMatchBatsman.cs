using UnityEngine;

public class BigMatchBatsman : MonoBehaviour {

	/// <summary>
	/// Cleared, together with GameConstants.isPaused, when the pause menu leaves for the main menu.
	/// </summary>
	public static bool popUpOn;
}
