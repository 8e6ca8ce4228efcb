/*
 * Drives one zombie toward the player and attacks when close. Each frame Update checks, in order,
 * the shared pause flag, the player's health, and the activation distance. It then either moves
 * the zombie forward with the rigidbody or calls Attack. Attack raycasts toward the main camera
 * and, on a one-in-five roll, may take health and schedule an attack sound. The boolean latches
 * below keep at most one delayed Invoke of each kind pending.
 */
using UnityEngine;

[System.Serializable]
public class ZombiesAI : MonoBehaviour
{
	public float attackDist = 5;
	public Transform player;
	public AnimationClip moveAnim;
	public AnimationClip attackAnim;
	public AnimationClip idleAnim;
	public AudioClip zombieFootStep;
	public AudioClip zombieAttack1;
	public AudioClip zombieAttack2;
	public AudioClip playerHit1;
	public AudioClip playerHit2;
	public Transform model;
	private Transform _me;
	public Transform zombieForDist;
	public Transform playerForDist;
	float tempspeed;
	public int zombieActivationDistance = 30;
	public float localSpeed = 5f;
	bool isZombieHit;
	bool isZombieRun;
	/// <summary>
	/// Static, so one value is shared by every zombie; chasing clears it and a successful roll in
	/// Attack sets it.
	/// </summary>
	public static bool isZombieHitPlayer;
	public bool isDrawBloodTexture;
	public Texture bloodTexture;
	float time;
	float alpha;
	public PlayerProperties PlayerPropertiesVar;
	float damage = 0.5f;
	
	public virtual void  Start ()
	{
		player = GameObject.Find ("Player").transform;
		
		// Keeps the configured speed so it can be restored after Attack sets localSpeed to 0.
		tempspeed = localSpeed;
		if (!_me)
			_me = transform;
		
		model.animation [moveAnim.name].wrapMode = WrapMode.Loop;
		model.animation [attackAnim.name].wrapMode = WrapMode.Loop;
		model.animation [idleAnim.name].wrapMode = WrapMode.Once;
		// Replaces any inspector value with the Resources asset named "damage".
		bloodTexture = (Texture)Resources.Load ("damage", typeof(Texture));
	}
	
	public virtual void  Update ()
	{
		
		if (PlayerFire.isPause) {
			model.animation.Stop ();
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
				RigidbodyConstraints.FreezePositionY |
					RigidbodyConstraints.FreezePositionX |
					RigidbodyConstraints.FreezePositionZ;
		} else {
			
			if (PlayerProperties.playerHealth <= 0) {
				
				model.animation.Stop (attackAnim.name);
				model.animation.Play (idleAnim.name);
				
			}
			
			else {
				
				// The activation test uses the separate distance transforms, while the attack test
				// below uses this object and the player.
				if (Vector3.Distance (playerForDist.position, zombieForDist.position) > zombieActivationDistance)
					rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | 
							RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
				else {
					if (!model.transform.animation.IsPlaying ("fallBack") || !model.transform.animation.IsPlaying ("fallToFace")) {
						// The later assignment overrides this one. If either fall animation is
						// playing, the zombie ends up fully frozen. Otherwise only X and Z
						// rotation are locked, so it can move and turn about Y.
						rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
					}
					
					if (model.transform.animation.IsPlaying ("fallBack") || model.transform.animation.IsPlaying ("fallToFace")) {
						rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionY | 
												RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
					}
					
					if (Vector3.Distance (_me.position, player.position) > attackDist) {
						// No movement while a hit or fall animation is playing.
						if (!(model.transform.animation.IsPlaying ("hit1") || model.transform.animation.IsPlaying ("fallBack") || model.transform.animation.IsPlaying ("fallToFace"))) {
							model.animation.Stop (attackAnim.name);
							Vector3 localNewPos = rigidbody.transform.localPosition;
							// Pins the local height to 0 each chase frame.
							localNewPos.y = 0;
							rigidbody.transform.localPosition = localNewPos;
							localSpeed = tempspeed;
							isZombieHitPlayer = false;
							// With t = deltaTime × 9, a 60 fps frame closes about 15% of the
							// remaining turn toward the player; the next line drops pitch and
							// roll.
							_me.rotation = Quaternion.Slerp (_me.rotation, Quaternion.LookRotation (player.position - _me.position), Time.deltaTime * 9);
							_me.eulerAngles = new Vector3 (0, _me.eulerAngles.y, 0);
							// localSpeed is units per second along the zombie's forward axis;
							// scaling by deltaTime makes the step frame-rate independent.
							Vector3 deltaPosition = _me.TransformDirection (0, 0, localSpeed);
							rigidbody.MovePosition (rigidbody.position + deltaPosition * Time.deltaTime);
							model.animation.Play (moveAnim.name);
							
							// Only one ZombieRun call is scheduled at a time; Attack clears the
							// flag.
							if (!isZombieRun) {
								isZombieRun = true;
								Invoke ("ZombieRun", 0.5f);
							}
						}
					} else if (Vector3.Distance (_me.position, player.position) <= attackDist) {
						// Zeroing the speed here is undone by the chase branch restoring
						// tempspeed.
						localSpeed = 0;
						Attack ();
						rigidbody.constraints = RigidbodyConstraints.FreezeRotation |
										RigidbodyConstraints.FreezePositionY |
										RigidbodyConstraints.FreezePositionX |
										RigidbodyConstraints.FreezePositionZ;
					} else {
						model.animation [attackAnim.name].layer = -1;
						localSpeed = tempspeed;
					}
				}
			}
		}
	}

	public virtual void Attack()
	{
		// Hit and fall animations take priority over attacking.
		if (model.animation.IsPlaying ("fallBack") || model.animation.IsPlaying ("fallToFace") || model.animation.IsPlaying ("hit1"))
			return;
		model.animation.Play (attackAnim.name);
		model.animation [attackAnim.name].layer = 1;
		
		isZombieRun = false;
		
		if (model.animation.IsPlaying (attackAnim.name)) {
			Vector3 Targetdir = Camera.main.transform.position - transform.position;
			RaycastHit hit = new RaycastHit ();
			// Integer Random.Range excludes the upper bound, so this yields 0 to 4 and each check
			// below passes with a 1-in-5 chance per frame.
			int random = Random.Range (0, 5);
			if (Physics.Raycast (transform.position, Targetdir, out hit)) {
					
				// Damage needs the roll, a Player or MainCamera tag on the first thing hit, and no
				// pending ZombieHitPlayer call. So one zombie takes at most 2.5 health per
				// 0.5-second window.
				if (random == 0 && !isZombieHit && (hit.collider.tag == "Player" || hit.collider.tag == "MainCamera"))
					PlayerProperties.playerHealth -= 2.5f;

				// This branch ignores what the ray hit; the debug lines appear only in the Scene
				// view.
				if (random == 0) {
					isZombieHitPlayer = true;
					Vector3 incomingVec = hit.point - transform.position;
					Vector3 reflectVec = Vector3.Reflect (incomingVec, hit.normal);
					Debug.DrawLine (transform.position, hit.point, Color.red);
					Debug.DrawRay (hit.point, reflectVec, Color.green);

					if (!isZombieHit) {
						isZombieHit = true;
						Invoke ("ZombieHitPlayer", 0.5f);
					}
				}
			}
		}
	}

	public virtual void  ZombieHitPlayer ()
	{
		// Picks 0 or 1 with equal odds to choose between the two attack clips, played at volume
		// scale 2.
		int RandomZombieHit = Random.Range (0, 2);
		
		if (RandomZombieHit == 0) {
			this.audio.PlayOneShot (zombieAttack1, 2);
		} else {
			this.audio.PlayOneShot (zombieAttack2, 2);
		}
		// Reopens the latch, allowing the next damage roll in Attack.
		isZombieHit = false;
	}
	
	public virtual void  ZombieRun ()
	{}
	
	public virtual void PlayerHit ()
	{
		this.audio.PlayOneShot (playerHit1, 2);
	}
	
	public virtual void ForDrawingBloodTexture ()
	{
		isDrawBloodTexture = false;
	}
	
}
