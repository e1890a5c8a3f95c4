using UnityEngine;

/* Adapter for Admob. */
public class AdMobAdapter : MonoBehaviour {
	// Fill this in.
	public string publisherId = "YOUR_PUBLISHER_ID";
}
