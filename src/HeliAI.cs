using System;
using UnityEngine;

[System.Serializable]
public class HeliAI : MonoBehaviour
{
	public float verticalDistance;

	public float maxMovementSpeed;

	public Transform target;

	public static bool heliArrival;

	public GameObject helitarget;

	public static bool heliEnemiesJumpOut;

	public GameObject rope;

	public virtual void Start()
	{
		rope.gameObject.SetActive(false);
		// Order from Start: spawn hook at 5 s, departure at 10 s (clears heliArrival), jump-out at
		// 11 s.
		heliArrival = true;
		Invoke("EnemiesJumpOut", 11f);
		Invoke("heliReadyToFly", 10f);
		Invoke("ShouldInstantiateHeliEnemy", 5f);
	}

	public virtual void Update()
	{
		// The arrival flight runs until heliReadyToFly clears heliArrival.
		if (!heliArrival)
		{
			return;
		}
		Vector3 distVector = target.position - transform.position;

		// The heli aims for a point verticalDistance below target.
		distVector.y -= verticalDistance;

		// The step is distVector * Time.deltaTime, at most maxMovementSpeed units a second.
		transform.position = transform.position + distVector.normalized * Mathf.Min(distVector.magnitude, maxMovementSpeed) * Time.deltaTime;
	
		// Print to get the value to assign ropes
		print(Vector3.Distance(target.position, gameObject.transform.position));

		// The rope appears once within 0.007 units of target itself, not of the offset point.
		if (Vector3.Distance(target.position, gameObject.transform.position) < 0.007f)
		{
			rope.gameObject.SetActive(true);
		}
	}

	public virtual void heliReadyToFly()
	{
		heliArrival = false;
		// This hands over to HeliAIReturn, whose Update reads heliDepart.
		HeliAIReturn.heliDepart = true;
	}

	public virtual void EnemiesJumpOut()
	{
		heliEnemiesJumpOut = true;
	}

	public virtual void ShouldInstantiateHeliEnemy()
	{
	}
}
