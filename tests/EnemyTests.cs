/*
 * Builds small scenes around each enemy script and checks how it moves, turns, fires, shows
 * effects and changes the player's health. The helper methods attach the script to an enemy body
 * and point its transforms, clips and prefabs at scene objects. They look up "Player" by name, so
 * each test creates the player before calling one. Each test then advances the engine by seconds
 * or frames. It reads the results through positions, enabled flags, the clone counter that
 * BulletPrefab resets, the played animations and the shared static flags that SceneTest resets
 * before each test.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
	/// <summary>
	/// Straight-line distance from the object to whatever object is currently named "Player", so
	/// two objects with that name would make the result depend on which one Find returns.
	/// </summary>
	static float DistanceToPlayer(GameObject go) => Vector3.Distance(go.transform.position, GameObject.Find("Player").transform.position);

	static SandbagEnemyAI Sandbag(GameObject enemy)
	{
		SandbagEnemyAI ai = Add<SandbagEnemyAI>(enemy);
		// The model, the enemy's measuring point and the muzzle all share the enemy's own
		// transform, so distances and shots are measured from the body's centre.
		ai.model = ai.enemyForDist = ai.bulletPosition = enemy.transform;
		ai.playerForDist = GameObject.Find("Player").transform;
		ai.walkAnim = Clip("walk");
		ai.attackAnim = Clip("attack");
		ai.idleAnim = Clip("idle");
		ai.damageGO = Make("Damage");
		ai.bullet = BulletPrefab();
		return ai;
	}

	/// <summary>
	/// The tank body sits on the x axis at the given distance from the origin, with a 30-unit
	/// attack distance. Its pause flag lives on a PlayerRotation component added to the player, so
	/// tests pause it through tank.SPlayerRotation.
	/// </summary>
	static MiniTankAI Tank(float x)
	{
		GameObject tank = Body("Tank", x, 0, 0, 1);
		MiniTankAI ai = Add<MiniTankAI>(tank);
		ai.bullet = BulletPrefab();
		ai.bulletPosition = tank.transform;
		ai.playerForDist = GameObject.Find("Player").transform;
		ai.attackDist = 30;
		ai.SPlayerRotation = Add<PlayerRotation>(GameObject.Find("Player"));
		return ai;
	}

	static SniperEnemyAI Sniper(GameObject enemy)
	{
		SniperEnemyAI ai = Add<SniperEnemyAI>(enemy);
		ai.model = ai.enemyForDist = ai.bulletPosition = ai.flamePos = enemy.transform;
		ai.playerForDist = GameObject.Find("Player").transform;
		ai.fireReadyAnim = Clip("fire ready");
		ai.attackAnim = Clip("attack");
		ai.idleAnim = Clip("idle");
		ai.dyingOnBackAnim = Clip("Daying_on_back");
		ai.dyingOnBeltAnim = Clip("Daying_on_belt");
		ai.pointingGunAnim = Clip("pointing gun");
		// An attack distance of 15 means the snipers placed at z = 10 in the tests below are in
		// range.
		ai.attackDist = 15;
		ai.sniperOutRange = 2;
		ai.damageGO = Make("Damage");
		// The template flame is parked 1000 units below the scene so it collides with nothing, and
		// it carries the "Flame" tag that the sniper test counts.
		ai.flame = Make("Flame", 0, -1000, 0, "Flame");
		ai.camera1 = Make("Sniper Camera");
		// The sniper camera starts hidden so the tests can see the script turn it on and off.
		ai.camera1.SetActive(false);
		ai.bullet = BulletPrefab();
		return ai;
	}

	static ZombiesAI Zombie(GameObject zombie)
	{
		ZombiesAI ai = Add<ZombiesAI>(zombie);
		ai.model = ai.zombieForDist = zombie.transform;
		ai.playerForDist = GameObject.Find("Player").transform;
		ai.moveAnim = Clip("walk");
		ai.attackAnim = Clip("attack");
		ai.idleAnim = Clip("idle");
		// Both attack sounds share one clip, so the test can check that a zombie sound played
		// whichever of the two was chosen.
		ai.zombieAttack1 = ai.zombieAttack2 = new AudioClip { name = "zombie attack" };
		return ai;
	}

	[Fact]
	public void EnemyPatrolsFarFromThePlayerAndFightsNearItOrWhileDying()
	{
		GameObject player = Player();
		player.transform.position = new Vector3(100, 0, 100);
		GameObject enemy = Enemy("Enemy", 0);
		PatrolBehavior patrol = Add<PatrolBehavior>(enemy);
		patrol.waypoints = new[] { Make("A").transform, Make("B", 0, 0, 10).transform };
		patrol.speed = 5;
		SandbagEnemyAI ai = Sandbag(enemy);
		EnemyScriptActiveDeactive enemySwitch = Add<EnemyScriptActiveDeactive>(enemy);
		enemySwitch.patrolScript = patrol;
		enemySwitch.AIscript = ai;
		enemySwitch.player = player.transform;
		enemySwitch.enemy = enemy.transform;
		// The enemy starts at z = 0 and patrols at 5 units per second toward B at z = 10. After 1
		// s it is near z = 5. It reaches B at 2 s and heads back, so at 3 s it is again near z =
		// 5.
		Seconds(1);
		Assert.True(patrol.enabled);
		Assert.False(ai.enabled);
		Assert.InRange(enemy.transform.position.z, 4, 6);
		Seconds(2);
		Assert.InRange(enemy.transform.position.z, 4, 6);
		// Moving the player to z = 45 must switch the enemy from patrolling to its AI within a
		// single frame.
		player.transform.position = new Vector3(0, 0, 45);
		Engine.Run(1);
		Assert.False(patrol.enabled);
		Assert.True(ai.enabled);
		player.transform.position = new Vector3(100, 0, 100);
		Engine.Run(1);
		Assert.True(patrol.enabled);
		// Once a dying clip plays, the AI stays enabled even after the player has moved far away
		// again.
		enemy.transform.animation.Play("Daying_on_back");
		Engine.Run(1);
		Assert.True(ai.enabled);
		enemy.transform.animation.Play("MG_Die_on_belt");
		Engine.Run(1);
		Assert.True(ai.enabled);
	}

	[Fact]
	public void MiniTankTurnsToThePlayerAndFiresBurstsOfFifteen()
	{
		Player();
		MiniTankAI tank = Tank(20);
		// By 3.2 s the tank has turned to a yaw of 90° and fired one burst of 15. No further shots
		// come over the next 2.6 s, which is the pause between bursts. The next burst has started
		// by 6.3 s.
		Seconds(3.2f);
		Assert.Equal(90, tank.transform.eulerAngles.y, 1);
		Assert.Equal(15, Spawned.count);
		Seconds(2.6f);
		Assert.Equal(15, Spawned.count);
		Seconds(0.5f);
		Assert.True(Spawned.count > 15);
	}

	/// <summary>
	/// Each row blocks firing in one way: the tank is paused, the player has 0 health, or the
	/// player is 40 units away, beyond the 30-unit attack distance. In every case the tank must
	/// neither fire nor turn.
	/// </summary>
	[Theory]
	[InlineData(true, 100f, 10f)]
	[InlineData(false, 0f, 10f)]
	[InlineData(false, 100f, 40f)]
	public void MiniTankHoldsFireWhenPausedPlayerDeadOrOutOfRange(bool paused, float health, float distance)
	{
		Player();
		MiniTankAI tank = Tank(distance);
		tank.SPlayerRotation.isPause = paused;
		PlayerProperties.playerHealth = health;
		Seconds(1);
		Assert.Equal(0, Spawned.count);
		Assert.Equal(0, tank.transform.eulerAngles.y, 1);
	}

	[Theory]
	[InlineData("Player", 98f)]
	[InlineData("Wall", 100f)]
	public void MiniTankBulletCostsThePlayerTwoAndGoesOnAnyHit(string tag, float health)
	{
		// The target shares the origin with nothing else, so the shot from z = 5 with radius 0.1
		// touches the target's radius of 1 after 3.9 units. At 50 units per second that takes
		// about 0.078 s, just inside the first 0.1 s step.
		Make("Target", tag: tag, radius: 1);
		GameObject shot = Body("Bullet", 0, 0, 5, 0.1f);
		Add<MIniTanksBulletCollision>(shot);
		shot.transform.rigidbody.velocity = new Vector3(0, 0, -50);
		Seconds(0.1f);
		Assert.Equal(health, PlayerProperties.playerHealth);
		Assert.Equal(tag == "Player", MIniTanksBulletCollision.isDrawBloodTexture);
		// The blood flag has cleared by 0.5 s, and the bullet is destroyed whatever it hit.
		Seconds(0.4f);
		Assert.False(MIniTanksBulletCollision.isDrawBloodTexture);
		Assert.False(shot);
	}

	[Fact]
	public void SandbagEnemyClosesInAndFiresWithinAttackDistance()
	{
		Player();
		GameObject enemy = Enemy("Sandbag", 20);
		SandbagEnemyAI ai = Sandbag(enemy);
		// Starting 20 units away, the enemy closes in and stops at about 15 units within a second,
		// still without firing. It fires within the next 3 seconds.
		Seconds(1);
		Assert.Equal(15, DistanceToPlayer(enemy), 0.2);
		Assert.Equal(0, Spawned.count);
		Seconds(3);
		Assert.True(Spawned.count > 0);
		Assert.True(ai.damageGO.activeInHierarchy);
		Assert.True(enemy.transform.animation.IsPlaying("attack"));
	}

	/// <summary>
	/// The 60-unit row is out of range. The two dying rows check that a dying enemy neither moves
	/// nor fires, whether it is 20 units away or already 4 units away.
	/// </summary>
	[Theory]
	[InlineData(true, 100f, 20f, null)]
	[InlineData(false, 0f, 20f, null)]
	[InlineData(false, 100f, 60f, null)]
	[InlineData(false, 100f, 20f, "MG_Die_on_belt")]
	[InlineData(false, 100f, 4f, "MG_Die_on_belt")]
	public void SandbagEnemyStandsStillWhenPausedPlayerDeadOutOfRangeOrDying(bool paused, float health, float distance, string dying)
	{
		Player();
		GameObject enemy = Enemy("Sandbag", distance);
		Sandbag(enemy);
		if (dying != null)
			enemy.transform.animation.Play(dying);
		PlayerFire.isPause = paused;
		PlayerProperties.playerHealth = health;
		Seconds(1);
		// An exact distance check proves the enemy did not move at all in one second.
		Assert.Equal(distance, DistanceToPlayer(enemy));
		Assert.Equal(0, Spawned.count);
	}

	[Fact]
	public void SniperFiresInRangeAndShowsItsCameraForThreeAndAHalfSeconds()
	{
		Player();
		SniperEnemyAI sniper = Sniper(Enemy("Sniper", 10));
		Seconds(1);
		// The sniper is 10 units away, inside its attack distance of 15. It fires and shows its
		// camera within a second, and the camera is hidden again by 4 s.
		Assert.True(sniper.camera1.activeInHierarchy);
		Assert.True(Spawned.count > 0);
		Assert.Single(GameObject.FindGameObjectsWithTag("Flame"));
		Seconds(3);
		Assert.False(sniper.camera1.activeInHierarchy);
	}

	/// <summary>
	/// In stage 2 the sniper still fires but never shows its camera. When paused in stage 1, it
	/// neither fires nor shows the camera.
	/// </summary>
	[Theory]
	[InlineData(2, false, true)]
	[InlineData(1, true, false)]
	public void SniperCameraOnlyInStageOneAndNoFireWhilePaused(int stage, bool paused, bool fires)
	{
		Player();
		SniperEnemyAI sniper = Sniper(Enemy("Sniper", 10));
		PlayerFire.stage = stage;
		PlayerFire.isPause = paused;
		Seconds(1);
		Assert.False(sniper.camera1.activeInHierarchy);
		Assert.Equal(fires, Spawned.count > 0);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void LandingTurnsThePreLandingAIOffNearTheGround(bool dead, bool stillOn)
	{
		// The soldier starts 10 units above the ground object. After one frame its pre-landing AI
		// is on. Once the soldier drops to y = 1, within the 2-unit distance from the ground, that
		// AI is switched off unless the static enemyDead flag is set.
		GameObject soldier = Make("Soldier", 0, 10, 0);
		StairSoldierAI beforeLanding = Add<StairSoldierAI>(soldier);
		beforeLanding.model = soldier.transform;
		// The pre-landing AI's player target is far away at z = 100, so that AI does not react
		// while this test runs.
		beforeLanding.player = Make("Far", 0, 0, 100).transform;
		beforeLanding.enabled = false;
		SoldierAcitve landing = Add<SoldierAcitve>(soldier);
		landing.beforeLanding = beforeLanding;
		landing.terrainGround = Make("Ground").transform;
		landing.distanceFromGround = 2;
		Engine.Run(1);
		Assert.True(beforeLanding.enabled);
		soldier.transform.position = new Vector3(0, 1, 0);
		SoldierAcitve.enemyDead = dead;
		Engine.Run(1);
		Assert.Equal(stillOn, beforeLanding.enabled);
	}

	[Fact]
	public void StairSoldierRunsWhenNearAttacksAndHidesOnDeath()
	{
		GameObject near = Make("Near", 0, 0, 100);
		GameObject player = Make("Player", 0, 0, -20, "Player", 1);
		GameObject soldier = Enemy("Soldier", 5);
		StairSoldierAI ai = Add<StairSoldierAI>(soldier);
		ai.model = ai.posGo = soldier.transform;
		ai.player = near.transform;
		ai.player2 = ai.checkHitByEnemy = player.transform;
		ai.attackDist = 10;
		ai.moveAnim = Clip("climb");
		ai.runAnim = Clip("run");
		ai.attackAnim = Clip("attack");
		ai.idleAnim = Clip("idle");
		ai.flame = Make("Flame", 0, -1000, 0);
		// While the "Near" target is 100 units away, the soldier stays at z = 5. Once the target
		// moves to the origin, it stops climbing, plays "run" and moves to about z = 1 within a
		// second.
		Seconds(0.5f);
		Assert.Equal(5, soldier.transform.position.z);
		near.transform.position = Vector3.zero;
		Seconds(1);
		Assert.False(ai.climbUp);
		Assert.True(soldier.transform.animation.IsPlaying("run"));
		Assert.Equal(1, soldier.transform.position.z, 0.2);
		// Attack and DeathCall are called directly, and their effects are checked in the same
		// frame without running the engine.
		ai.Attack();
		Assert.True(GameObject.Find("Flame(Clone)"));
		Assert.True(soldier.transform.animation.IsPlaying("attack"));
		ai.DeathCall();
		Assert.False(soldier.activeInHierarchy);
	}

	[Fact]
	public void ZombieChasesThePlayerAndCostsTwoAndAHalfAHitWithinAttackDistance()
	{
		Player();
		GameObject zombie = Enemy("Zombie", 15);
		ZombiesAI ai = Zombie(zombie);
		Seconds(1);
		// The zombie starts 15 units away and stops about 10 units from the player while walking,
		// with no damage dealt yet.
		Assert.Equal(10, DistanceToPlayer(zombie), 0.2);
		Assert.True(zombie.transform.animation.IsPlaying("walk"));
		Assert.Equal(100f, PlayerProperties.playerHealth);
		// The loop advances one frame at a time until the first hit lands, or until 3 s have
		// passed. The check that follows then sees exactly one hit of 2.5, leaving 97.5.
		while (PlayerProperties.playerHealth == 100 && Time.time < 3)
			Engine.Run(1);
		Assert.Equal(97.5f, PlayerProperties.playerHealth);
		Seconds(1);
		// Another second allows one or two more hits of 2.5, which gives a health between 92.5 and
		// 95.
		Assert.InRange(PlayerProperties.playerHealth, 92.5f, 95f);
		Assert.Contains(ai.zombieAttack1, AudioSource.played);
	}

	[Theory]
	[InlineData(true, 100f)]
	[InlineData(false, 0f)]
	public void ZombieStandsStillWhilePausedOrOnceThePlayerIsDead(bool paused, float health)
	{
		Player();
		GameObject zombie = Enemy("Zombie", 15);
		Zombie(zombie);
		PlayerFire.isPause = paused;
		PlayerProperties.playerHealth = health;
		Seconds(1);
		Assert.Equal(15, DistanceToPlayer(zombie));
		Assert.Equal(health, PlayerProperties.playerHealth);
	}
}
