/*
 * Asks an Android Java plugin object to load an interstitial for InterUnit_Id in Awake. Update
 * then polls it each frame and shows the ad the first time it reports loaded, and clearing bol_
 * keeps the display to one.
 */
using System;
using UnityEngine;

[System.Serializable]
public class AdmobInterstitial : MonoBehaviour
{
	public static string InterUnit_Id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	private static AdmobInterstitial s_Controller;

	private static AndroidJavaObject jo;

	private static int iTime;

	public bool bol_;

	public AdmobInterstitial()
	{
		bol_ = true;
	}

	public virtual void Awake()
	{
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads", new object[0]);
		jo.Call("playintads", new object[] { InterUnit_Id });
	}

	public virtual void Update()
	{
		if (jo.Call<bool>("isInterstitialLoaded", new object[0]) && bol_)
		{
			bol_ = false;
			jo.Call("displayInterstitial", new object[0]);
		}
	}
}
