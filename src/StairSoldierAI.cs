/*
 * Drives a soldier model that does nothing until the player is within attackDist. It then plays
 * the run clip and steers toward player2 until within attackDist of it. Attack spawns a
 * short-lived flame, plays the attack clip on layer 1, and casts a ray toward checkHitByEnemy that
 * only draws debug lines.
 */
using System;
using UnityEngine;

[System.Serializable]
public class StairSoldierAI : MonoBehaviour
{
	public float attackDist;

	public float runDistance;

	public Transform player;

	public Transform player2;

	public Transform target;

	public Transform checkHitByEnemy;

	public AnimationClip moveAnim;

	public AnimationClip attackAnim;

	public AnimationClip idleAnim;

	public AnimationClip runAnim;

	public AudioClip zombieFootStep;

	public AudioClip zombieAttack1;

	public AudioClip zombieAttack2;

	public Transform model;

	private float tempspeed;

	public float localSpeed;

	public bool climbUp;

	public GameObject flame;

	public GameObject rocketPostion;

	public Transform posGo;

	public StairSoldierAI()
	{
		attackDist = 0.1f;
		runDistance = 0.1f;
		localSpeed = 4f;
		climbUp = true;
	}

	public virtual void Start()
	{
		tempspeed = localSpeed;
	}

	public virtual void Update()
	{
		// The !(d > attackDist) form counts an equal distance as in range; with the default 0.1
		// the player must be nearly touching.
		if (!(Vector3.Distance(model.position, player.position) > attackDist))
		{
			climbUp = false;
			model.animation.Stop(moveAnim.name);
			model.animation.Play(runAnim.name);
			// Freezing rotation stops physics from tipping the body while MovePosition moves it.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation;

			if (!(Vector3.Distance(model.position, player2.position) <= attackDist))
			{
				model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player2.position - model.position), Time.deltaTime * 9);
				// Keeps only yaw, so the soldier stays upright when player2 is above or below.
				model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
				// This is a forward step of localSpeed units a second; at the default 4 and 60 fps
				// that is about 0.067 a frame.
				Vector3 point = model.TransformDirection(0, 0, localSpeed);
				rigidbody.MovePosition(rigidbody.position + point * Time.deltaTime);
			}
		}
	}

	public virtual void DeathCall()
	{
		gameObject.SetActive(false);
	}

	public virtual void Attack()
	{
		GameObject flame2 = null;

		// No flame is spawned while the attack clip or one of these death clips is playing, so
		// flames do not overlap.
		if (!model.animation.IsPlaying(attackAnim.name) && !model.animation.IsPlaying("Daying_on_belt") && !model.animation.IsPlaying("MRG_Daying_squat") && !model.animation.IsPlaying("Daying_squat"))
		{
			flame2 = (GameObject)Instantiate(flame, posGo.transform.position, posGo.transform.rotation);
		}

		model.animation[attackAnim.name].layer = 1;
		model.animation.Play(attackAnim.name);
		Destroy(flame2, 0.07f);
		animation.CrossFade(idleAnim.name, 0.2f);
		model.animation.Stop(idleAnim.name);

		Vector3 forward = checkHitByEnemy.transform.position - transform.position;
		RaycastHit hit;
		int rand = UnityEngine.Random.Range(0, 5);

		if (Physics.Raycast(transform.position, forward, out hit))
		{
			if (hit.collider.tag == "Player")
			{
				Vector3 deltaHitPoint = hit.point - transform.position;
				Vector3 reflect = Vector3.Reflect(deltaHitPoint, hit.normal);
				Debug.DrawLine(transform.position, hit.point, Color.red);
				Debug.DrawRay(hit.point, reflect, Color.green);
			}
		}
	}
}
