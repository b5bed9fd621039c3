/*
 * Keeps an ad-displayed flag and forwards each ad_state call to the assigned ads script.
 */
using UnityEngine;

public class _iAD : MonoBehaviour {
	public bool ad_displayed;
	
	public GoogleMobileAdsDemoScript g_ADs;

	// Use this for initialization
	void Start () {
	}

	void OnBannerClicked() {
	}

	void OnBannerLoaded() {
	}

	public void ad_state(bool opt) {
		ad_displayed = opt;
		g_ADs.ad_state(opt);
	}

	void OnBannerFailedToLoad() {
	}

}
