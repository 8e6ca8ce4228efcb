// Stand-in for Unity 4's UnityEngine scene objects: Object, GameObject, the components the scripts use with their
// Unity 4 shortcuts, a sphere-only Physics and the two attributes. Only the members the scripts call, plus the
// few a host needs to lay out a scene (GameObject(name), Collider.radius and isTrigger, AudioSource.played).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = source.Clone(position, rotation);
			return original is GameObject ? clone : clone.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object obj) => Destroy(obj, 0);

		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Engine.destroys.Add((obj, Time.time + t));
		}

		internal virtual Object Copy() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeInHierarchy => active;

		public void SetActive(bool value) => active = value;

		public Component AddComponent(Type componentType) => Attach((Component)Activator.CreateInstance(componentType));

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		/// <summary>
		/// A tag that no object has gives an empty array in this stub. Unity instead throws when
		/// the tag is not defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.active && o.tag == tag).ToArray();

		internal T Get<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			// Awake is sent as soon as the component is attached, even on an inactive object.
			// Unity waits until an inactive object becomes active.
			if (c is MonoBehaviour b)
				Engine.Send(b, "Awake");
			return c;
		}

		// A copy of each component; references to the original or its components now point at the copy's.
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			var clone = new GameObject(name + "(Clone)") { tag = tag, active = active };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			List<Component> copies = components.Skip(1).Select(c => (Component)c.Copy()).ToList();
			var map = new Dictionary<object, object> { [this] = clone, [transform] = clone.transform };
			for (int i = 0; i < copies.Count; i++)
				map[components[i + 1]] = copies[i];
			foreach (Component copy in copies)
				for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.FieldType.IsValueType && f.GetValue(copy) is object value && map.TryGetValue(value, out object mapped))
							f.SetValue(copy, mapped);
			foreach (Component copy in copies)
			{
				if (copy is MonoBehaviour b)
					b.started = false;
				clone.Attach(copy);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Rigidbody rigidbody => gameObject.Get<Rigidbody>();
		public Animation animation => gameObject.Get<Animation>();
		public AudioSource audio => gameObject.Get<AudioSource>();
		public Collider collider => gameObject.Get<Collider>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

		public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.target == this && i.method == methodName);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		// Nothing is parented here, so local and world values are the same.
		public Vector3 localPosition { get => position; set => position = value; }
		public Quaternion localRotation { get => rotation; set => rotation = value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformDirection(float x, float y, float z) => TransformDirection(new Vector3(x, y, z));
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		FreezePositionX = 2,
		FreezePositionY = 4,
		FreezePositionZ = 8,
		FreezeRotationX = 16,
		FreezeRotationZ = 64,
		FreezeRotation = 112,
		FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public RigidbodyConstraints constraints { get; set; }

		public bool freezeRotation
		{
			get => (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation;
			set => constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
		}

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void MovePosition(Vector3 position) => this.position = position;

		// A mass of 1, so a force changes the velocity by itself times the step.
		public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;

		/// <summary>
		/// Moves the body only by its set velocity: there is no gravity, drag or rotation. Unity
		/// bodies fall under gravity by default.
		/// </summary>
		internal void Step(float dt)
		{
			Vector3 v = velocity * dt;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			position = position + v;
		}
	}

	// Every collider is a sphere around its object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;

		internal bool live => this && gameObject && gameObject.active;
	}

	public class Collision
	{
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		// The nearest sphere the ray enters; a sphere that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = float.MaxValue;
			foreach (Collider c in Colliders())
			{
				Vector3 toCenter = c.transform.position - origin;
				float along = toCenter.x * d.x + toCenter.y * d.y + toCenter.z * d.z;
				float r2 = c.radius * c.radius, off2 = toCenter.magnitude * toCenter.magnitude - along * along;
				if (toCenter.magnitude <= c.radius || along < 0 || off2 > r2)
					continue;
				float t = along - (float)Math.Sqrt(r2 - off2);
				if (t < best)
				{
					best = t;
					Vector3 point = origin + d * t;
					hitInfo = new RaycastHit { point = point, normal = (point - c.transform.position).normalized, collider = c };
				}
			}
			return hitInfo.collider != null;
		}

		static List<Collider> Colliders() =>
			Engine.objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.live).ToList();

		internal static void Step(float dt)
		{
			foreach (Rigidbody body in Engine.objects.Where(o => o.active).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
				body.Step(dt);
			List<Collider> all = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if ((!a.rigidbody && !b.rigidbody) || ignored.Contains((a, b)) || !a.live || !b.live
						|| Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)))
						continue;
					// Only Enter messages are sent in this stub. Unity also sends Stay and Exit
					// messages for triggers and collisions.
					if (a.isTrigger || b.isTrigger)
					{
						Engine.SendAll(a.gameObject, "OnTriggerEnter", b);
						Engine.SendAll(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.SendAll(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Engine.SendAll(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		internal bool playing;

		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
	}

	// No clips are loaded here: a state is made for each clip name asked for, and playing one stops the others of
	// its layer.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

		/// <summary>
		/// A state stays playing until it is stopped or replaced, even with WrapMode.Once. In
		/// Unity, such a clip stops by itself when it ends.
		/// </summary>
		public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.playing;

		public void Play(string animation)
		{
			AnimationState state = this[animation];
			foreach (AnimationState other in states.Values.Where(o => o.layer == state.layer))
				other.playing = false;
			state.playing = true;
		}

		/// <summary>
		/// Switches at once and ignores fadeLength, where Unity blends from the old clip to the new
		/// one over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => Play(animation);

		public void Stop()
		{
			foreach (AnimationState s in states.Values)
				s.playing = false;
		}

		public void Stop(string name)
		{
			if (states.TryGetValue(name, out AnimationState s))
				s.playing = false;
		}

		internal override Object Copy()
		{
			var copy = (Animation)base.Copy();
			copy.states = new Dictionary<string, AnimationState>();
			return copy;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// Nothing is heard: each clip played is kept in played, for the host to read.
	public class AudioSource : Behaviour
	{
		public static readonly List<AudioClip> played = new List<AudioClip>();

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public float minDistance { get; set; } = 1;

		public void Play() => played.Add(clip);
		public void PlayOneShot(AudioClip clip, float volumeScale) => played.Add(clip);
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => played.Add(clip);
	}

	public class Camera : Behaviour
	{
		public static Camera main =>
			Engine.objects.Where(o => o.active && o.tag == "MainCamera").Select(o => o.Get<Camera>()).FirstOrDefault(c => c && c.enabled);
	}

	public class Texture : Object
	{
		public int height { get; set; }
	}

	public class GUISkin : Object { }
}
