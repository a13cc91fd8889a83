using UnityEngine;

public class PNS : MonoBehaviour {
}
