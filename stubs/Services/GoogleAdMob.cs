// Stand-in for the AdMob plugin's scene object (GoogleAdMob): showing an interstitial ad prints.
using UnityEngine;

public class GoogleAdMob : MonoBehaviour {
	public void ShowInterstitial() {
		Engine.Print("[AdMob] interstitial ad shown");
	}
}
