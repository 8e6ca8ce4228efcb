/*
 * Drives a stationary sniper enemy that acts only while the player's distance is above
 * sniperOutRange and at most enemyActivationDistance. Within attackDist it faces the player, plays
 * the attack clip, and schedules Spark, BulletFire and an attack sound. In stage 1 it also turns
 * on camera1 until StartOldCamera runs 3.5 seconds later. The static isCameraChange and
 * enemiesStop flags are shared by all instances: Start resets them, the first close approach sets
 * enemiesStop, and StartOldCamera clears both. Each frame it also picks a pointing-gun or
 * fire-ready pose on a higher animation layer depending on distance.
 */
using UnityEngine;

[System.Serializable]
public class SniperEnemyAI : MonoBehaviour
{
    public AnimationClip walkAnim;
    public AnimationClip runAnim;
    public AnimationClip pointingGunAnim;
    public AnimationClip fireStandingAnim;
    public AnimationClip fireWalkingAnim;
    public AnimationClip fireRunningAnim;
    public AnimationClip fireSittingAnim;
    public AnimationClip fromStandToSquatAnim;
    public AnimationClip fromSquatToStandAnim;
    public AnimationClip dyingOnBackAnim;
    public AnimationClip dyingOnBeltAnim;
    public AnimationClip idleAnim;
    public AnimationClip attackAnim;
    public AnimationClip fireReadyAnim;

    public GameObject damageGO;

    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;

    private float nextFire;
    private float fireRate = 0.2f;
    private float bulletSpeed = 10f;
    /// <summary>
    /// Whole-second time before which Attack does not start BulletFire; it starts at zero, so the
    /// first attack fires at once.
    /// </summary>
    private int stopMiniTankFireing;

    private int countBullets;
    private bool isMachineFire;

    public PlayerRotation SPlayerRotation;
    public AudioClip zombieFootStep;
    public AudioClip zombieAttack1;
    public AudioClip zombieAttack2;
    public AudioClip playerHit1;
    public AudioClip playerHit2;

    public Transform player;
    public Transform model;
    private Transform _me;

    public Transform enemyForDist;
    public Transform playerForDist;
    public Transform checkHitByEnemy;
    public Transform flamePos;

    private float tempspeed;
    public float localSpeed = 5.0f;
    public float attackDist = 5;
    private float time;
    private float alpha;
    /// <summary>
    /// Inner distance limit: at or below it Update returns early, and the pose choice below uses it
    /// to pick the pointing-gun clip.
    /// </summary>
    public float sniperOutRange;


    private bool isZombieHit = false;
    private bool isZombieRun;

    public static bool isZombieHitPlayer = false;
    public bool isDrawBloodTexture;

    /// <summary>
    /// Static, so the camera switch state is shared by every sniper; each instance's Start sets it
    /// back to true.
    /// </summary>
    public static bool isCameraChange;
    public static bool enemiesStop = false;
    public Texture bloodTexture;
    /// <summary>
    /// Per-instance outer distance limit; beyond it the sniper stays frozen.
    /// </summary>
    public int enemyActivationDistance = 30;


    public GameObject flame;

    public GameObject camera1;

    public PlayerProperties PlayerPropertiesVar;
    private float damage = 0.5f;
    public virtual void Start()
    {
        isCameraChange = true;
        enemiesStop = false;
        player = GameObject.Find("Player").transform;

        tempspeed = localSpeed;
        if (!_me) _me = transform;

        // Fire-ready and attack loop so they keep playing, while idle plays once.
        model.animation[fireReadyAnim.name].wrapMode = WrapMode.Loop;
        model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
        model.animation[idleAnim.name].wrapMode = WrapMode.Once;
        bloodTexture = (Texture)Resources.Load("damage",typeof(Texture));
    }

    public virtual void Update()
    {
        if (PlayerFire.isPause)
        {
            model.animation.Stop();
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            return;
        }
        if (PlayerProperties.playerHealth <= 0)
        {
            model.animation.Stop(attackAnim.name);
            model.animation.Play(idleAnim.name);
            return;
        }

        // Both range limits are measured between playerForDist and enemyForDist; outside the band
        // the body is frozen and nothing else runs this frame.
        if (Vector3.Distance(playerForDist.position, enemyForDist.position) > enemyActivationDistance || Vector3.Distance(playerForDist.position, enemyForDist.position) <= sniperOutRange)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            return;
        }

        if (!(model.transform.animation.IsPlaying(dyingOnBackAnim.name) ||
            model.transform.animation.IsPlaying(dyingOnBeltAnim.name)))
            rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |
                                    RigidbodyConstraints.FreezeRotationZ;


        if (model.transform.animation.IsPlaying(dyingOnBackAnim.name) ||
            model.transform.animation.IsPlaying(dyingOnBeltAnim.name))
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;

        // When both pose clips are playing at once, both are stopped so that only the one chosen
        // at the end of Update is restarted.
        if (model.transform.animation.IsPlaying(pointingGunAnim.name) &&
            model.transform.animation.IsPlaying(fireReadyAnim.name))
        {
            model.animation.Stop(pointingGunAnim.name);
            model.animation.Stop(fireReadyAnim.name);
        }

        if (Vector3.Distance(_me.position, player.position) <= attackDist)
        {
            // While isCameraChange is still true, every in-range frame queues another
            // StartOldCamera call; once the first call clears the flag, camera1 is switched off.
            if (PlayerFire.stage == 1)
                if (isCameraChange)
                {
                    print("new camera");
                    enemiesStop = true;
                    camera1.SetActive(true);
                    Invoke("StartOldCamera",3.5f);
                }
                else
                {
                    camera1.SetActive(false);
                }

            localSpeed = 0;

            // Literal clip names; Attack is skipped while either dying clip plays.
            if (!(model.animation.IsPlaying("Daying_on_belt") || model.animation.IsPlaying("Daying_on_back")))
                Attack();

            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            model.animation[attackAnim.name].layer = -1;
            localSpeed = tempspeed;
        }

        // Uses this transform and player rather than the distance transforms; pointing-gun on
        // layer 2 and fire-ready on layer 3 both rank above the attack clip's layer 1.
        if (Vector3.Distance(_me.position, player.position) <= sniperOutRange)
        {
            model.animation[pointingGunAnim.name].layer = 2;
            if (!model.animation.IsPlaying("Daying_on_back"))
                model.animation.Play(pointingGunAnim.name);
        }
        else
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            model.animation[fireReadyAnim.name].layer = 3;
            if (!model.animation.IsPlaying("Daying_on_back"))
                model.animation.Play(fireReadyAnim.name);

        }
    }

    public virtual void Attack()
    {
        if (model.animation.IsPlaying("fallBack") ||
                model.animation.IsPlaying("fallToFace") ||
                model.animation.IsPlaying("hit1"))
            return;

        model.animation.Play(attackAnim.name);

        // Spark reschedules itself every 25 seconds, so after the first call IsInvoking stays true
        // and this starts the cycle only once.
        if (!IsInvoking("Spark"))
            Invoke("Spark",0.5f);
        if (!(Time.time <= stopMiniTankFireing))
        {
            Invoke("BulletFire", 0);
        }

        model.animation[attackAnim.name].layer = 1;
        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        model.eulerAngles = new Vector3(0, model.eulerAngles.y);
        // The latch limits the attack sound to once per second while attacking; ZombieHitPlayer
        // clears it.
        if (!isZombieHit)
        {
            isZombieHit = true;
            Invoke("ZombieHitPlayer", 1);
        }

        damageGO.SetActive(true);
    }

    public virtual void ZombieHitPlayer()
    {
        // Random.Range with int bounds returns 0 or 1, giving each attack sound an even chance.
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
            audio.PlayOneShot(zombieAttack1, 2);
        else
            audio.PlayOneShot(zombieAttack2,2);

        isZombieHit = false;
    }

    public virtual void ZombieRun()
    {
    }
    public virtual void PlayerHit()
    {
        audio.PlayOneShot(playerHit1,2);
    }

    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }

    public virtual void Spark()
    {
        GameObject instance = (GameObject) Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        Destroy(instance, 0.07f);

        Invoke("Spark",25);
    }

    public virtual void StartOldCamera()
    {
        // Clearing isCameraChange sends later in-range frames to the branch that deactivates
        // camera1.
        isCameraChange = false;
        enemiesStop = false;
        print("camera changed");
    }

    public virtual void BulletFire()
    {
        if (Time.time > nextFire)
        {
            isMachineFire = true;
            Transform instance1 = Instantiate(this.bullet, bulletPosition.position, bulletPosition.rotation) as Transform;

            // In this object's local space the bullet moves 110 units per second forward and 32
            // downward.
            instance1.rigidbody.velocity = transform.TransformDirection(new Vector3(0, -32, bulletSpeed + 100));

            Physics.IgnoreCollision(instance1.collider, collider);
            Destroy(instance1.gameObject, 2.5f);
            
            nextFire = Time.time + fireRate;
            countBullets++;

            // On the 15th shot the burst ends; e.g. Time.time 8.4 gives stopMiniTankFireing 11, so
            // Attack waits 2.6 seconds before firing again.
            if (countBullets > 14)
            {
                countBullets = 0;
                stopMiniTankFireing = (int)(3+Time.time);
                isMachineFire = false;
            }
        }
    }
}
