// Stand-in for the ad banner plug-in (an ad service, not rebuilt): keeps and prints the banner's state.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public bool banner_shown;

	public void ad_state(bool show) {
		if (show != banner_shown) {
			print(show ? "Banner: shown" : "Banner: hidden");
		}
		banner_shown = show;
	}
}
