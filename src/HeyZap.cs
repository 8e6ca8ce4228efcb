/*
 * Starts the ad SDK with the no-options flag and shows an interstitial once at Start.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HeyZap : MonoBehaviour
{
	public virtual void Start()
	{
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		HZInterstitialAd.show(string.Empty);
	}

	public virtual void Update()
	{
	}
}
