using UnityEngine;

public class StoreHelper : MonoBehaviour {

	/// <summary>
	/// True after a product query returns a list, false when none comes back.
	/// </summary>
	public static bool isProductListFetched;
}
