using UnityEngine;
using Xunit;

// The scene and the scripts' statics are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Counts the clones of a prefab that carries it: Awake runs on each clone.
public class Spawned : MonoBehaviour
{
	public static int count;

	public virtual void Awake() => count++;
}

// Each test lays out its own scene, as a level would, on a reset engine.
public abstract class SceneTest
{
	protected SceneTest()
	{
		Engine.Reset();
		AdCalls.log.Clear();
		PlayerProperties.playerHealth = 100;
		PlayerFire.isPause = false;
		PlayerFire.stage = 1;
		Menu.isQuit = false;
		MIniTanksBulletCollision.isDrawBloodTexture = false;
		HeliAI.heliEnemiesJumpOut = false;
	}

	protected static T Add<T>(GameObject go) where T : Component => (T)go.AddComponent(typeof(T));

	protected static void Seconds(float seconds) => Engine.Run((int)System.Math.Round(seconds / Engine.step));

	protected static AnimationClip Clip(string name) => new AnimationClip { name = name };

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string tag = "Untagged", float radius = 0)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, z);
		if (radius > 0)
			Add<Collider>(go).radius = radius;
		return go;
	}

	protected static GameObject Body(string name, float x, float y, float z, float radius, string tag = "Untagged")
	{
		GameObject go = Make(name, x, y, z, tag, radius);
		Add<Rigidbody>(go);
		return go;
	}

	// The player at the origin, seen through the main camera.
	protected static GameObject Player()
	{
		Add<Camera>(Make("Main Camera", tag: "MainCamera"));
		return Make("Player", tag: "Player", radius: 1);
	}

	// An enemy on the z axis, facing the origin.
	protected static GameObject Enemy(string name, float z)
	{
		GameObject go = Body(name, 0, 0, z, 1);
		go.transform.rotation = Quaternion.Euler(0, 180, 0);
		Add<Animation>(go);
		Add<AudioSource>(go);
		return go;
	}

	protected static Transform BulletPrefab()
	{
		GameObject prefab = Body("Bullet", 0, -1000, 0, 0.1f);
		Add<Spawned>(prefab);
		Spawned.count = 0;
		return prefab.transform;
	}
}
