using UnityEngine;

public class BatsManFunctionality : MonoBehaviour {

	/// <summary>
	/// Set true while either profile popup from InGamePlayerData is open.
	/// </summary>
	public static bool popUpOn;
}
