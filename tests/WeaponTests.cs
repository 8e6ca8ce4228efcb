/*
 * Runs projectiles, the helicopter and the health pickup through the engine's motion and
 * collisions. It checks their effects through positions, active state, spawned explosion clones,
 * played sounds and the player's static health. Rocket builds a player rocket that is already
 * moving toward the origin and wired to its launcher and explosion templates. The tests place the
 * object to be hit at the origin.
 */
using UnityEngine;
using Xunit;

public class WeaponTests : SceneTest
{
	static bullet Rocket(GameObject launcher)
	{
		GameObject rocket = Body("Rocket", 0, 0, 5, 0.2f);
		// At 50 units per second from z = 5, the rocket of radius 0.2 reaches a radius-1 target at
		// the origin after 3.8 units, about 0.076 s, well within the 0.5 s that the tests run.
		rocket.transform.rigidbody.velocity = new Vector3(0, 0, -50);
		Add<AudioSource>(rocket);
		bullet shot = Add<bullet>(rocket);
		shot.ak = launcher.transform;
		shot.prefebTankExplosion = shot.prefabWallExplosion = Make("Explosion", 0, -1000, 0);
		shot.explosionSound = new AudioClip { name = "explosion", length = 1 };
		return shot;
	}

	[Fact]
	public void CannonBulletIsPushedAlongItsForwardAxisEveryFrame()
	{
		GameObject shot = Body("Cannon Bullet", 0, 0, 0, 0.1f);
		// A yaw of 90° points the bullet's forward axis along +x, so its velocity must end up
		// entirely on x.
		shot.transform.rotation = Quaternion.Euler(0, 90, 0);
		Add<CannonBullet>(shot).bulletspeed = 10;
		Seconds(1);
		Assert.Equal(10, shot.transform.rigidbody.velocity.x, 0.01);
		Assert.Equal(0, shot.transform.rigidbody.velocity.z, 0.01);
		Assert.Equal(4.9, shot.transform.position.x, 0.01);
	}

	[Fact]
	public void HeliFliesInShowsTheRopeThenDepartsAndSignalsTheJumpOut()
	{
		GameObject heli = Make("Heli", 0, 5, 0), rope = Make("Rope");
		HeliAI arrival = Add<HeliAI>(heli);
		arrival.target = Make("Heli Target").transform;
		arrival.maxMovementSpeed = 2;
		arrival.rope = rope;
		HeliAIReturn departure = Add<HeliAIReturn>(heli);
		departure.target = Make("Return Target", 0, 50, -100).transform;
		departure.maxMovementSpeed = 5;
		// The heli descends from y = 5 toward its target at the origin, covering 1 unit in 0.5 s
		// at speed 2. By 9.9 s it is at the target with the rope shown. Afterwards the departure
		// script moves it toward z = -100.
		Seconds(0.5f);
		Assert.Equal(4, heli.transform.position.y, 0.01);
		Seconds(9.4f);
		Assert.True(rope.activeInHierarchy);
		Assert.True(heli.transform.position.magnitude < 0.007f);
		bool jumpOut = false;
		while (Time.time < 11.2f)
		{
			Engine.Run(1);
			// The static flag is ORed across frames, so the check passes if it was set on any
			// frame before 11.2 s.
			jumpOut |= HeliAI.heliEnemiesJumpOut;
		}
		Assert.True(jumpOut);
		Assert.InRange(heli.transform.position.z, -6, -4);
	}

	[Fact]
	public void PlayerRocketDestroysAnEnemyWithExplosionAndSound()
	{
		PlayerPrefs.SetString("SoundOn", "True");
		GameObject enemy = Make("Enemy", tag: "SniperEnemy", radius: 1), launcher = Make("Launcher");
		bullet shot = Rocket(launcher);
		Seconds(0.5f);
		Assert.False(enemy);
		Assert.False(launcher.activeInHierarchy);
		Assert.True(GameObject.Find("Explosion(Clone)"));
		// The explosion sound is expected twice in the log while the "SoundOn" preference is
		// "True".
		Assert.Equal(new[] { shot.explosionSound, shot.explosionSound }, AudioSource.played);
	}

	[Fact]
	public void PlayerRocketHidesAContainerSilentlyUnlessSoundIsOn()
	{
		GameObject container = Make("Container", tag: "Container", radius: 1);
		Rocket(Make("Launcher"));
		Seconds(0.5f);
		Assert.True(container);
		Assert.False(container.activeInHierarchy);
		Assert.True(GameObject.Find("Explosion(Clone)"));
		Assert.Empty(AudioSource.played);
	}

	[Theory]
	[InlineData("Player", true)]
	[InlineData("Untagged", true)]
	[InlineData("Building", false)]
	public void HeliRocketExplodesOnThePlayerTerrainOrUntagged(string tag, bool explodes)
	{
		// Player-tagged and untagged targets make the rocket explode and disappear. A "Building"
		// target leaves it active and spawns no explosion.
		Make("Hit", tag: tag, radius: 1);
		GameObject rocket = Body("Heli Rocket", 0, 0, 5, 0.2f);
		rocket.transform.rigidbody.velocity = new Vector3(0, 0, -50);
		bulletEnemyHeli shot = Add<bulletEnemyHeli>(rocket);
		shot.bullet = rocket.transform;
		shot.prefebExplosion = Make("Explosion", 0, -1000, 0);
		Seconds(0.5f);
		Assert.Equal(!explodes, rocket.activeInHierarchy);
		Assert.Equal(explodes, (bool)GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void HealthBoxRestoresThePlayerWhoWalksInAndHides()
	{
		PlayerProperties.playerHealth = 40;
		GameObject player = Body("Player", 0, 0, -5, 1, "Player");
		// The player moves at 5 units per second from z = -5, and the two radius-1 colliders touch
		// once the gap closes to 2 units, after 0.6 s. At 0.5 s the health is still 40, and by 1.5
		// s the box has been used and hidden.
		player.transform.rigidbody.velocity = new Vector3(0, 0, 5);
		GameObject box = Make("Health Box", radius: 1);
		box.transform.collider.isTrigger = true;
		Add<PlayerHealthBox>(box);
		Seconds(0.5f);
		Assert.Equal(40f, PlayerProperties.playerHealth);
		Assert.True(box.activeInHierarchy);
		Seconds(1);
		Assert.Equal(999.9999f, PlayerProperties.playerHealth);
		Assert.False(box.activeInHierarchy);
	}
}
