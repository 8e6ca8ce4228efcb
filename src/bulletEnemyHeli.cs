/*
 * Rocket projectile that, on touching an object tagged Player, Terrain or Untagged, hides the
 * bullet and spawns an explosion that is destroyed after 3 seconds. Hitting any other tag does
 * nothing.
 */
using UnityEngine;

[System.Serializable]
public class bulletEnemyHeli : MonoBehaviour
{
	public Transform bullet;
	public GameObject prefebExplosion;
	public AudioClip HeliRocketFireSound;
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  OnCollisionEnter (Collision collision)
	{
		print (collision.gameObject.tag);
		GameObject explosionObj;
		if (collision.gameObject.tag == "Player") {
			bullet.gameObject.SetActive (false);
			explosionObj = (GameObject)Instantiate (prefebExplosion, transform.position, transform.rotation);
			Destroy (explosionObj, 3);
			
			// The sound plays only when the saved "SoundOn" string is exactly "True", and only for
			// Player hits.
			if (PlayerPrefs.GetString ("SoundOn") == "True") {
				AudioSource.PlayClipAtPoint (HeliRocketFireSound, transform.position);
			}
		} else if (collision.gameObject.tag == "Terrain" || collision.gameObject.tag == "Untagged") {
			bullet.gameObject.SetActive (false);
			explosionObj = (GameObject)Instantiate (prefebExplosion, transform.position, transform.rotation);
			Destroy (explosionObj, 3);
		}
	}
}
