/*
 * Turns a turret toward the player and fires bursts of bullets while the player is within
 * attackDist, still has health and the game isn't paused. Update handles aiming and these checks,
 * then calls BulletFire, which spaces shots by fireRate and counts them into bursts.
 */
using UnityEngine;
using System;

[Serializable]
public class MiniTankAI : MonoBehaviour
{
		public Transform bullet; 
		public Transform bulletPosition;
		public AudioClip enemyAudio;
 
		private float nextFire = 0.0f;
		private float fireRate = 0.2f;
		private float bulletSpeed = 70;
		public float attackDist;
		public Transform playerForDist;
		private int stopMiniTankFireing = 0;
		private int countBullets = 0;
		bool isMachineFire = false;
		public PlayerRotation SPlayerRotation;
 
		public void Update()
		{    

				if (SPlayerRotation.isPause == false) {
						if (Vector3.Distance (playerForDist.position, transform.position) < attackDist) {
								if (PlayerProperties.playerHealth > 0) {

										Vector3 playerPos = GameObject.Find ("Player").transform.position;
										// Slerp with 2 * deltaTime moves the rotation only part of
										// the way each frame. x is then pinned to 270 and z
										// zeroed, so only the y angle follows the player.
										Vector3 euler = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (transform.position - playerPos), 2 * Time.deltaTime).eulerAngles;
										euler.x = 270;
										euler.z = 0;
										transform.rotation = Quaternion.Euler (euler);
										if (Time.time > stopMiniTankFireing) {
												Invoke ("BulletFire", 0);
										}
								}
						}
				}
		}

		public virtual void BulletFire ()
		{
				if (Time.time > nextFire) {
						isMachineFire = true;
						Transform TakeBullet = Instantiate (bullet, 
                                     bulletPosition.position, bulletPosition.rotation)as Transform;
						TakeBullet.rigidbody.velocity = transform.TransformDirection (new Vector3 (0, bulletSpeed + 100, 0)); 
						Physics.IgnoreCollision (TakeBullet.collider, collider);
						Destroy (TakeBullet.gameObject, 2.5f);
						nextFire = Time.time + fireRate;
						countBullets++;
						// After 15 shots the turret pauses. At Time.time 10.7 the stop time is
						// (int)13.7 = 13, so the int cast can shorten the 3-second pause to 2.3
						// seconds.
						if (countBullets > 14) {
								countBullets = 0;
								stopMiniTankFireing = (int)(3 + Time.time);
								isMachineFire = false;
						}
				}
		}
}
