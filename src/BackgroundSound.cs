/*
 * Each frame, shows musicOff unless the "Music On" preference holds exactly the string "True".
 */
using System;
using UnityEngine;

[System.Serializable]
public class BackgroundSound : MonoBehaviour
{
	public GameObject musicOff;

	public virtual void Update()
	{
		string value = PlayerPrefs.GetString("Music On");
		if (value == "True")
		{
			musicOff.SetActive(false);
		}
		else
		{
			musicOff.SetActive(true);
		}
	}
}
