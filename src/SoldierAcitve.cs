/*
 * Turns off the StairSoldierAI component once this object comes within distanceFromGround of
 * terrainGround while enemyDead is false. Start enables it, and nothing here enables it again.
 */
using System;
using UnityEngine;

[System.Serializable]
public class SoldierAcitve : MonoBehaviour
{
	public static bool enemyDead;

	public StairSoldierAI beforeLanding;

	public Transform terrainGround;

	public float distanceFromGround;

	public virtual void Start()
	{
		enemyDead = false;
		beforeLanding.enabled = true;
	}

	public virtual void Update()
	{
		if (!(Vector3.Distance(gameObject.transform.position, terrainGround.position) > distanceFromGround) && !enemyDead)
		{
			beforeLanding.enabled = false;
		}
	}
}
