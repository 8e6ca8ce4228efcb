/*
 * Adds a force of bulletspeed along local z every frame, so the rigidbody keeps accelerating.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CannonBullet : MonoBehaviour
{
	public int bulletspeed;

	public Transform bullet;

	public virtual void Update()
	{
		rigidbody.AddForce(transform.TransformDirection(new Vector3(0, 0, bulletspeed)));
	}
}
