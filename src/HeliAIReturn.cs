/*
 * Flies the helicopter toward a point verticalDistance above target once heliDepart is set, which
 * HeliAI's heliReadyToFly does. Start clears the flag first.
 */
using System;
using UnityEngine;

[System.Serializable]
public class HeliAIReturn : MonoBehaviour
{
	public float verticalDistance;

	public float maxMovementSpeed;

	public Transform target;

	public static bool heliDepart;

	public GameObject heliChild;

	public virtual void Start()
	{
		heliDepart = false;
	}

	public virtual void Update()
	{
		if (!heliDepart)
		{
			return;
		}
		Vector3 distVector = target.position - transform.position;
        distVector.y += verticalDistance;

        // Speed is the remaining distance per second, capped at maxMovementSpeed, so it slows near
        // the point.
        transform.position = transform.position + distVector.normalized * Mathf.Min(distVector.magnitude, maxMovementSpeed) * Time.deltaTime;

        // This is cleared every frame once the heli departs.
        HeliAI.heliEnemiesJumpOut = false;
	}
}
