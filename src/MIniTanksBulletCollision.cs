using System;
using UnityEngine;

[System.Serializable]
public class MIniTanksBulletCollision : MonoBehaviour
{
	public static bool isDrawBloodTexture;

	public Texture aTexture;

	public PlayerProperties playerObject;

	private float alpha;

	public virtual void OnCollisionEnter(Collision other)
	{
		print("minitank bullet is hitting:    " + other.gameObject.tag);
		if (other.gameObject.tag == "Player" || other.gameObject.tag == "Capsule" || other.gameObject.tag == "MainCamera")
		{
			isDrawBloodTexture = true;
			// Each hit on Player, Capsule or MainCamera costs 2 health.
			PlayerProperties.playerHealth -= 2f;
			// The bullet stops at once; falsify removes it, as an invoke on a destroyed object never runs.
			Destroy(rigidbody);
			Destroy(collider);
			Invoke("falsify", 0.2f);
		}
		else
		{
			// Any other collision also removes the bullet.
			Destroy(gameObject);
		}
	}

	public virtual void falsify()
	{
		isDrawBloodTexture = false;
		Destroy(gameObject);
	}
}
