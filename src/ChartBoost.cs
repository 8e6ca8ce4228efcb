/*
 * Initialises the ad SDK at Start and shows its default interstitial, then shows another whenever
 * Escape is released.
 */
using System;
using Chartboost;
using UnityEngine;

[System.Serializable]
public class ChartBoost : MonoBehaviour
{
	public virtual void Start()
	{
		CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");
		CBBinding.showInterstitial("Default");
	}

	public virtual void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			CBBinding.showInterstitial("Default");
		}
	}
}
