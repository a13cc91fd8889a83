using UnityEngine;

public class PlayerXPCounter : MonoBehaviour {

	/// <summary>
	/// Holds the XP needed for the next level.
	/// </summary>
	public static int currentRequiredXP;
}
