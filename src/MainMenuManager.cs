using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	/// <summary>
	/// After load the main menu reads where to go: 6 is level select, 8 is replay, and 0 is set
	/// from the title screen.
	/// </summary>
	public static int isRedirect;
}
