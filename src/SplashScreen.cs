using UnityEngine;

[System.Serializable]
public class SplashScreen : MonoBehaviour
{
	public Texture splashTexture;
	
	// Use this for initialization
	public virtual void  Start ()
	{}
	
	//draw the splash texture and load the menu scene after a delay
	public virtual void  OnGUI ()
	{
		GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), splashTexture);
		
		Invoke ("LoadMenueScene", 5);
	}
	
	public virtual void  LoadMenueScene ()
	{
		Application.LoadLevel (1);
	}
}
