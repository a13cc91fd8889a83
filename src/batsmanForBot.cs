using UnityEngine;

public class batsmanForBot : MonoBehaviour {

	/// <summary>
	/// Raised and cleared together with BatsManFunctionality.popUpOn.
	/// </summary>
	public static bool Botpopupon;
}
