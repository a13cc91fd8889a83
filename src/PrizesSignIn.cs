using UnityEngine;

public class PrizesSignIn : MonoBehaviour {

	public GameObject prizePopup;

	/// <summary>
	/// The popup follows the last fetched prize setting. After a failed settings request it keeps
	/// the earlier value. prizePopup must be assigned.
	/// </summary>
	public void ActivatePrizes() {
		prizePopup.SetActive(GameConstants.prizesActive);
	}
}
