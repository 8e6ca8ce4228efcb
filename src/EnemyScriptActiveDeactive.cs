using System;
using UnityEngine;

[System.Serializable]
public class EnemyScriptActiveDeactive : MonoBehaviour
{
	public PatrolBehavior patrolScript;

	public SandbagEnemyAI AIscript;

	public Transform player;

	public Transform enemy;

	public virtual void Start()
	{
		// Exactly one of the two scripts is enabled at a time.
		patrolScript.enabled = true;
		AIscript.enabled = false;
	}

	public virtual void Update()
	{
		// Within SandbagEnemyAI.enemyActivationDistance, or during a death clip, the AI script runs
		// instead of patrol; otherwise patrol resumes.
		if (Vector3.Distance(enemy.position, player.position) < SandbagEnemyAI.enemyActivationDistance || animation.IsPlaying("Daying_on_belt") || animation.IsPlaying("Daying_on_back") || animation.IsPlaying("MG_Die_on_belt") || animation.IsPlaying("MG_Die_on_back"))
		{
			patrolScript.enabled = false;
			AIscript.enabled = true;
		}
		else
		{
			patrolScript.enabled = true;
			AIscript.enabled = false;
		}
	}
}
