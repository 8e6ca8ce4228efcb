/*
 * Shows a full-screen damage texture while the shared bullet-collision flag is set, tinting the
 * GUI by a fading alpha.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class playerDamagTexture : MonoBehaviour
{
	public AudioClip painSound;
	public AudioClip die;
	public GUISkin mySkin;
	GameObject radar;
	public Texture damageTexture;
	float time;
	float alpha;
	
	public virtual void  Start ()
	{
		alpha = 0;
	}
	
	public virtual void  Update ()
	{
		// Time is held at 1 while the flag is set and then counts down by frame time; it can stop
		// slightly below 0.
		if (MIniTanksBulletCollision.isDrawBloodTexture)
			time = 1;
		if (!(time <= 0))
			time -= Time.deltaTime;
		
		alpha = time;
	}
	
	public virtual void  OnGUI ()
	{
		GUI.skin = mySkin;
		// GUI.color affects every later GUI call drawn with this skin.
		GUI.color = new Color (1.0f, 1.0f, 1.0f, alpha);
		if (MIniTanksBulletCollision.isDrawBloodTexture) {
			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), damageTexture);
			print ("Drawing tex");
		}
	}
}
