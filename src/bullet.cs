/*
 * Handles a projectile's impact based on the tag of what it hit. Each tagged branch hides the
 * object in ak and spawns explosion effects, sometimes with fire, which destroy themselves after 3
 * and 10 seconds. It plays explosionSound through PlayAudioClip only when the "SoundOn" preference
 * is the string "True". Containers and enemy-tagged objects are removed, but drum hits hide the
 * object in the matching drum field instead of the hit object. Each if tests a different tag, so
 * one collision runs at most one branch.
 */
using UnityEngine;
using System;

[Serializable]
public class bullet : MonoBehaviour
{
		public Transform ak;
		public GameObject prefebTankExplosion;
		public GameObject prefabTankFire;
		public GameObject prefabWallExplosion;
		public GameObject prefabWallFire;
		public GameObject brokenWall1;
		public GameObject brokenWall2;
		public GameObject brokenWall3;
		public GameObject drums1;
		public GameObject drums2;
		public GameObject drums3;
		public AudioClip explosionSound;
  
		 public void Update ()
		 {
		 		
		 }
    
		 public void OnCollisionEnter (Collision collision) {
		 	
		
		 		// The container is deactivated, not destroyed, and gets an explosion but no fire.
		 		if (collision.gameObject.tag == "Container") {
		
		 			collision.gameObject.SetActive (false);
						ak.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefabWallExplosion, transform.position, transform.rotation) as GameObject;
                        Destroy (prefab,3);
		
						if (PlayerPrefs.GetString ("SoundOn") == "True")
						PlayAudioClip (explosionSound, transform.position, 1.0f);
		
				}
				
		 		// The drums1 field's object is hidden whatever object carries the tag. The right
		 		// drum disappears only if that field refers to the drum tagged Drum1.
		 		if (collision.gameObject.tag == "Drum1") {
		 			
		 			drums1.gameObject.SetActive (false);
						ak.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefabWallExplosion, transform.position, transform.rotation) as GameObject;
						GameObject prefab2 = Instantiate (prefabWallFire, transform.position, transform.rotation) as GameObject;

						Destroy (prefab,3);
						Destroy (prefab2,10);
		
						if (PlayerPrefs.GetString ("SoundOn") == "True")
						PlayAudioClip (explosionSound, transform.position, 1.0f);
		 		}
		 		
		 		
		 		if (collision.gameObject.tag == "Drum2") {
		 			ak.gameObject.SetActive (false);
						drums2.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefabWallExplosion, transform.position, transform.rotation) as GameObject;
						GameObject prefab2 = Instantiate (prefabWallFire, transform.position, transform.rotation) as GameObject;

						Destroy (prefab,3);
						Destroy (prefab2,10);
		
						if (PlayerPrefs.GetString ("SoundOn") == "True")
						PlayAudioClip (explosionSound, transform.position, 1.0f);
		 		}
		 		if (collision.gameObject.tag == "Drum3") {
		 			ak.gameObject.SetActive (false);
						drums3.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefabWallExplosion, transform.position, transform.rotation) as GameObject;
						GameObject prefab2 = Instantiate (prefabWallFire, transform.position, transform.rotation) as GameObject;

						Destroy (prefab,3);
						Destroy (prefab2,10);
		
						if (PlayerPrefs.GetString ("SoundOn") == "True")
						PlayAudioClip (explosionSound, transform.position, 1.0f);
		 		}
		 		
		 		
		 	// Tank and building hits use the tank effect prefabs and leave the hit object in
		 	// place.
		 	if (collision.gameObject.tag == "TankBody") {
		 			ak.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefebTankExplosion, transform.position, transform.rotation) as GameObject;
						GameObject prefab2 = Instantiate (prefabTankFire, transform.position, transform.rotation) as GameObject;
						
						Destroy (prefab, 3);
						Destroy (prefab2, 10);				

						if (PlayerPrefs.GetString ("SoundOn") == "True")
							PlayAudioClip (explosionSound, transform.position, 1.0f);
				}
				
				
		 		if (collision.gameObject.tag == "Building") {
		 			ak.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefebTankExplosion, transform.position, transform.rotation) as GameObject;
						// The fire is placed 0.5 units along world -x from the impact point.
						GameObject prefab2 = Instantiate (prefabTankFire, transform.position-new Vector3(0.5f,0,0), transform.rotation) as GameObject;
						
						Destroy (prefab, 3);
						Destroy (prefab2, 10);
						

						if (PlayerPrefs.GetString ("SoundOn") == "True")
							PlayAudioClip (explosionSound, transform.position, 1.0f);
				}
				
				// Any of these five enemy tags destroys the enemy, with an explosion but no
				// lingering fire.
				if (collision.gameObject.tag == "StaticEnemyRifle" || collision.gameObject.tag == "StaticEnemyGun" || collision.gameObject.tag == "PatrolEnemy" || collision.gameObject.tag == "SniperLyingEnemy"  || collision.gameObject.tag == "SniperEnemy") {
		 			ak.gameObject.SetActive (false);
		 			Destroy(collision.gameObject);
						GameObject prefab = Instantiate (prefebTankExplosion, transform.position, transform.rotation) as GameObject;
			
						Destroy (prefab, 3);
						
		
						if (PlayerPrefs.GetString ("SoundOn") == "True")
							PlayAudioClip (explosionSound, transform.position, 1.0f);
				}
				
				if (collision.gameObject.tag == "Concrete" || collision.gameObject.tag == "Plane") {
		 			ak.gameObject.SetActive (false);
						GameObject prefab = Instantiate (prefebTankExplosion, transform.position, transform.rotation) as GameObject;
						
						Destroy (prefab, 3);	

						if (PlayerPrefs.GetString ("SoundOn") == "True")
							PlayAudioClip (explosionSound, transform.position, 1.0f);
				}
				

		 		// Objects with Unity's default Untagged tag only hide ak, with no effect or sound.
		 		// Any other tag not listed leaves everything unchanged.
		 		if (collision.gameObject.tag == "Untagged") {
		 			ak.gameObject.SetActive (false);
				}
		 }
		 
		 
	/// <summary>
	/// Plays the clip twice. One copy comes from a new temporary object at position, whose
	/// AudioSource keeps full volume within 50 units. The other plays through this object's own
	/// audio component at volume scale 2. The temporary object is destroyed after clip.length
	/// seconds, so the returned source only lives that long.
	/// </summary>
	public AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume) {
			GameObject go = new GameObject ("One shot audio");
			go.transform.position = position;
			AudioSource source = (AudioSource)go.AddComponent (typeof(AudioSource));
			source.clip = clip;
			source.volume = volume;
			source.minDistance = 50;
			source.Play ();
			audio.PlayOneShot (clip,2);
			Destroy (go, clip.length);
			return source;
	}



}
