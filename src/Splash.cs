/*
 * Draws splashTexture over the full screen. After a two-second Invoke sets waitSplash, it loads
 * scene index 1 from the next GUI pass.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Splash : MonoBehaviour
{
	public Texture splashTexture;

	private bool waitSplash;

	public virtual void Start()
	{
		Invoke("WaitToLoadNewScene", 2f);
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashTexture);
		if (waitSplash)
		{
			Application.LoadLevel(1);
		}
	}

	public virtual void WaitToLoadNewScene()
	{
		waitSplash = true;
	}
}
