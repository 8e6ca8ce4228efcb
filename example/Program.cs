// The start: does Unity's part for a small level on the stand-in engine. A player with a first-person camera
// stands between a zombie and a mini tank; after four seconds the player walks into a health box. The scripts'
// own log lines are hidden; a summary is printed every half second.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Awake of a behaviour runs inside this call, so it sees none of the fields that the lines after
// it assign.
static T Add<T>(GameObject go) where T : Component => (T)go.AddComponent(typeof(T));

// Gives the object a sphere collider and a rigidbody. Physics only checks a pair when at least one
// side has a rigidbody, so every Body can meet the trigger box.
static GameObject Body(string name, string tag, Vector3 position, float radius)
{
	var go = new GameObject(name) { tag = tag };
	go.transform.position = position;
	Add<Collider>(go).radius = radius;
	Add<Rigidbody>(go);
	return go;
}

// The real console writer is kept before the redirect, so the summary lines still print while
// everything else goes to TextWriter.Null.
TextWriter output = Console.Out;
Console.SetOut(TextWriter.Null);
// Clears the scene, clock, input, prefs and random seed, so each run prints the same table. Screen
// is set after this call because Reset restores its own size.
Engine.Reset();
Screen.width = 800;
Screen.height = 480;

GameObject player = Body("Player", "Player", Vector3.zero, 1.5f);
PlayerProperties properties = Add<PlayerProperties>(player);
PlayerRotation rotation = Add<PlayerRotation>(player);
var camera = new GameObject("Main Camera") { tag = "MainCamera" };
Add<Camera>(camera);

GameObject zombie = Body("Zombie", "Untagged", new Vector3(20, 0, 0), 1f);
Add<Animation>(zombie);
Add<AudioSource>(zombie);
ZombiesAI zombieAI = Add<ZombiesAI>(zombie);
zombieAI.model = zombieAI.zombieForDist = zombie.transform;
zombieAI.playerForDist = player.transform;
zombieAI.moveAnim = new AnimationClip { name = "walk" };
zombieAI.attackAnim = new AnimationClip { name = "attack" };
zombieAI.idleAnim = new AnimationClip { name = "idle" };
zombieAI.zombieAttack1 = zombieAI.zombieAttack2 = new AudioClip { name = "zombie attack" };

// The template sits far below the level, so its half-unit sphere never reaches another collider.
GameObject bullet = Body("MiniTankBullet", "Untagged", new Vector3(0, -1000, 0), 0.5f);
// Clones keep this reference. Cloning only remaps fields that point at the template's own object
// and components.
Add<MIniTanksBulletCollision>(bullet).playerObject = properties;
GameObject tank = Body("MiniTank", "TankBody", new Vector3(0, 0, 30), 1f);
tank.transform.rotation = Quaternion.Euler(270, 0, 0);
MiniTankAI tankAI = Add<MiniTankAI>(tank);
tankAI.bullet = bullet.transform;
tankAI.bulletPosition = tank.transform;
tankAI.playerForDist = player.transform;
tankAI.attackDist = 45;
tankAI.SPlayerRotation = rotation;

var box = new GameObject("Health Box");
box.transform.position = new Vector3(0, 0, -10);
Collider boxCollider = Add<Collider>(box);
boxCollider.isTrigger = true;
Add<PlayerHealthBox>(box).SPlayerProperties = properties;

var hud = new GameObject("HUD");
Radar radar = Add<Radar>(hud);
radar.centerObject = player.transform;
radar.radarBG = new Texture { name = "radar", height = 128 };
radar.blip = radar.blipChasing = radar.blipSniper = new Texture { name = "blip", height = 6 };
Add<playerDamagTexture>(hud).damageTexture = new Texture { name = "damage", height = 480 };

output.WriteLine("time    health  tank bullets  radar blips  blood overlay  health box");
// Each step is 25 frames of 0.02 s, which makes half a second, and sixteen steps make 8 s in all.
// So step 9 starts at 4.0 s.
for (int step = 1; step <= 16; step++)
{
	if (step == 9)
	{
		output.WriteLine("-- the player walks into the health box");
		// The player's 1.5 sphere now shares the box's centre, well within 1.5 + 0.5. The next
		// physics step therefore sends OnTriggerEnter to both objects.
		player.transform.position = camera.transform.position = box.transform.position;
	}
	Engine.Run(25);
	// Counts bullet clones that still hold a Rigidbody. A destroyed one fails the bool test.
	int bullets = GameObject.FindGameObjectsWithTag("Untagged").Count(o => o.name == "MiniTankBullet(Clone)" && o.transform.rigidbody);
	// GUI.drawn is cleared before each frame's OnGUI, so this counts the blips of the last frame
	// only. All three blip fields share one texture, so every kind of blip is counted.
	int blips = GUI.drawn.Count(d => d.image == radar.blip);
	output.WriteLine($"{Time.time,4:F1}s {PlayerProperties.playerHealth,8:0.####} {bullets,13} {blips,12} {MIniTanksBulletCollision.isDrawBloodTexture,14}  {(box.activeInHierarchy ? "waiting" : "taken")}");
}
