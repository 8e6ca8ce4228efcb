/*
 * Pickup that, when an object tagged Player, Capsule, MainCamera or Untagged enters its trigger,
 * deactivates itself and sets the shared player health to a fixed high value.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHealthBox : MonoBehaviour
{
	public PlayerProperties SPlayerProperties;
	
	public virtual void  Update ()
	{
	}
	
	public virtual void  OnTriggerEnter (Collider collision)
	{
		print("object colliding is:      "+collision.gameObject.tag);
		//Call PlayerProperties Script instance and increase its Health variable
		if(collision.gameObject.tag == "Player" || collision.gameObject.tag == "Capsule" || collision.gameObject.tag == "MainCamera" || collision.gameObject.tag == "Untagged")
		{
		
		gameObject.SetActive(false);

		print ("Health increased");
		// Assigns rather than adds, so the result is the same whatever health was before.
		PlayerProperties.playerHealth=999.9999f;
		}
	}
}
