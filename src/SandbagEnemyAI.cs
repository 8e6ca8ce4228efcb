/*
 * Drives an enemy that stays frozen while the game is paused, while the player is dead, or while
 * the player is farther than enemyActivationDistance. Otherwise, each frame it turns toward the
 * player and moves forward until it is within attackDist. In range, Attack plays the attack clip,
 * starts BulletFire and schedules an attack sound. BulletFire fires rate-limited bursts of 15
 * shots and then sets stopMiniTankFireing a few seconds ahead; Attack checks that value before
 * firing again. The isZombieRun and isZombieHit latches keep Invoke calls from being queued every
 * frame, and Rigidbody constraints switch between locking everything and locking only X/Z
 * rotation.
 */
using UnityEngine;

[System.Serializable]
public class SandbagEnemyAI : MonoBehaviour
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
    public AnimationClip dyingonBackAnim;
    public AnimationClip dyingOnBeltAnim;
    public AnimationClip idleAnim;
    public AnimationClip attackAnim;

    public GameObject damageGO;
    /// <summary>
    /// Static, so one value is shared by every instance of this class; Update compares it with the
    /// distance between playerForDist and enemyForDist.
    /// </summary>
    public static int enemyActivationDistance = 50;

    public Transform bullet;
    public Transform bulletPosition;
    public AudioClip enemyAudio;

    private float nextFire;
    /// <summary>
    /// Minimum number of seconds between shots, so a 15-shot burst has 14 gaps and lasts about 2.8
    /// seconds.
    /// </summary>
    private float fireRate = 0.2f;
    private float bulletSpeed = 10f;
    /// <summary>
    /// Whole-second time before which Attack does not start BulletFire; it starts at zero, so the
    /// first attack fires at once.
    /// </summary>
    private int stopMiniTankFireing;

    /// <summary>
    /// Shots fired in the current burst; it is reset to zero on the 15th shot, when it passes 14.
    /// </summary>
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
    /// <summary>
    /// Speed in units per second along the model's forward axis; tempspeed keeps the configured
    /// value so Update can restore it after the attack branch sets it to zero.
    /// </summary>
    public float localSpeed = 5.0f;
    public float attackDist = 5;
    private float time;
    private float alpha;

    private bool isZombieHit = false;
    private bool isZombieRun;

    /// <summary>
    /// Static and shared by all instances; it is cleared whenever any instance runs its chase
    /// branch.
    /// </summary>
    public static bool isZombieHitPlayer = false;
    public bool isDrawBloodTexture;

    public Texture bloodTexture;

    public GameObject flame;

    public PlayerProperties PlayerPropertiesVar;
    private float damage = 0.5f;
    public virtual void  Start ()
    {
        // Replaces any player reference set in the inspector with the scene object named "Player".
        player = GameObject.Find("Player").transform;

        tempspeed = localSpeed;
        if(!_me) _me = transform;	

        // Walk and attack loop so they keep playing across frames, while idle plays once and
        // stops.
        model.animation[walkAnim.name].wrapMode = WrapMode.Loop;
        model.animation[attackAnim.name].wrapMode = WrapMode.Loop;
        model.animation[idleAnim.name].wrapMode = WrapMode.Once;
        // Loaded from a Resources folder by name, replacing any inspector value.
        bloodTexture = (Texture)Resources.Load("damage",typeof(Texture));
    }

    public virtual void  Update ()
    {
        // Pausing stops every clip on the model and freezes the body until the pause ends.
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

        // Activation uses the two distance transforms, while the chase-or-attack choice below uses
        // this transform and player.
        if (Vector3.Distance(playerForDist.position,enemyForDist.position) > enemyActivationDistance)
        {
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            return;
        }


        // The clip names are literal strings, not the dying clip fields; while none of them plays,
        // only X and Z rotation are locked, so the body can move and turn about Y.
        if (!(model.animation.IsPlaying("Daying_on_belt") ||
            model.animation.IsPlaying("Daying_on_back") ||
            model.animation.IsPlaying("MG_Die_on_belt") ||
            model.animation.IsPlaying("MG_Die_on_back")))
            rigidbody.constraints = RigidbodyConstraints.FreezeRotationX |
                                    RigidbodyConstraints.FreezeRotationZ;

        if (model.animation.IsPlaying("Daying_on_belt") ||
            model.animation.IsPlaying("Daying_on_back") ||
            model.animation.IsPlaying("MG_Die_on_belt") ||
            model.animation.IsPlaying("MG_Die_on_back"))
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;

        // Cleared every active frame; only Attack turns it back on, so it is active only in frames
        // where Attack gets past its early return.
        damageGO.SetActive(false);

        if (Vector3.Distance(_me.position, player.position) > attackDist)
        {
            if (!(model.animation.IsPlaying("Daying_on_belt") ||
                model.animation.IsPlaying("Daying_on_back") ||
                model.animation.IsPlaying("MG_Die_on_belt") ||
                model.animation.IsPlaying("MG_Die_on_back")))
            {

                model.animation.Stop(attackAnim.name);

                Vector3 movement;
                // Pins local Y to 0 so the chasing body stays level with its parent.
                rigidbody.transform.localPosition = new Vector3(
                    rigidbody.transform.localPosition.x,
                    0,
                    rigidbody.transform.localPosition.z
                    );
                localSpeed = tempspeed;
                isZombieHitPlayer = false;

                // Turns a fraction Time.deltaTime * 9 of the remaining angle toward the player,
                // e.g. about 0.15 per frame at 60 fps; the next line drops pitch and roll so only
                // yaw remains.
                model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
                model.eulerAngles = new Vector3(0, model.eulerAngles.y);
                movement = model.TransformDirection(0, 0, localSpeed);
                rigidbody.MovePosition(rigidbody.position + movement * Time.deltaTime);

                // The latch makes ZombieRun scheduled once per chase rather than every frame;
                // Attack clears it.
                if (!isZombieRun)
                {
                    isZombieRun = true;
                    Invoke("ZombieRun", .50f);
                }
            }
            damageGO.SetActive(false);
        }
        else
            if (Vector3.Distance(_me.position, player.position) <= attackDist)
        {
            // With speed zero, the MovePosition in Attack adds no offset, so only the turn toward
            // the player takes effect.
            localSpeed = 0;
            if (model.animation.IsPlaying("Daying_on_belt") ||
                model.animation.IsPlaying("Daying_on_back") ||
                model.animation.IsPlaying("MG_Die_on_belt") ||
                model.animation.IsPlaying("MG_Die_on_back"))
                model.animation.Stop(attackAnim.name);

            Attack();

            // Locks the body while attacking; the constraint check near the top of the next frame
            // unlocks it again if no dying clip is playing.
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        }
        else
        {
            damageGO.SetActive(false);
            model.animation[attackAnim.name].layer = -1;
            localSpeed = tempspeed;
        }
    }
    public virtual void  Attack ()
    {
        if (model.animation.IsPlaying("Daying_on_belt") ||
                model.animation.IsPlaying("Daying_on_back") ||
                model.animation.IsPlaying("MG_Die_on_belt") ||
                model.animation.IsPlaying("MG_Die_on_back") ||
                model.animation.IsPlaying("hit1"))
            return;

        // A shot is started only once Time.time has passed stopMiniTankFireing; BulletFire's own
        // nextFire check then limits the rate.
        if (!(Time.time <= stopMiniTankFireing))
        {
            Invoke("BulletFire", 0);
        }

        model.animation.Play(attackAnim.name);
        // Layer 1 places the attack clip above clips on the default layer 0 when the animation
        // blends.
        model.animation[attackAnim.name].layer = 1;
        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        model.eulerAngles = new Vector3(0, model.eulerAngles.y);
        Vector3 movement = model.TransformDirection(0,0, localSpeed); 
        rigidbody.MovePosition(rigidbody.position + movement * Time.deltaTime);
        isZombieRun = false;

        // The latch lets ZombieHitPlayer run at most once per second while attacking;
        // ZombieHitPlayer clears it.
        if (!isZombieHit)
        {
            isZombieHit = true;
            Invoke("ZombieHitPlayer", 1);
        }

        damageGO.SetActive(true);
    }

    public virtual void  ZombieHitPlayer ()
    {
        // Random.Range with int bounds excludes the upper bound, so rand is 0 or 1, and each
        // attack sound has an even chance at volume scale 2.
        int rand = UnityEngine.Random.Range(0, 2);
        if (rand == 0)
            audio.PlayOneShot(zombieAttack1,2);
        else
            audio.PlayOneShot(zombieAttack2,2);

        isZombieHit = false;
    }
    
    public virtual void ZombieRun()
    {
    }
    public virtual void  PlayerHit ()
    {
        audio.PlayOneShot(playerHit1,2);
    }

    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }

    public virtual void  Spark ()
    {
        // The flame lives 0.07 seconds, and Spark reschedules itself every 25 seconds, so once
        // called it keeps repeating.
        GameObject instance = (GameObject) Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        Destroy(instance, 0.07f);
        print("Spark");
        
        Invoke("Spark",25);
    }

    public virtual void  BulletFire ()
    {
        if (Time.time > nextFire)
        {
            isMachineFire = true;
            Transform instance1 = Instantiate(this.bullet, bulletPosition.position, bulletPosition.rotation) as Transform;

            // The velocity is in this object's local space, not the model's: 110 units per second
            // forward and 4 toward negative X.
            instance1.rigidbody.velocity = transform.TransformDirection(new Vector3(-4, 0, bulletSpeed + 100));

            // Keeps the bullet from hitting the enemy's own collider; the bullet is destroyed
            // after 2.5 seconds either way.
            Physics.IgnoreCollision(instance1.collider, collider);
            Destroy(instance1.gameObject, 2.5f);
            
            nextFire = Time.time + fireRate;
            countBullets++;

            // On the 15th shot the burst ends and firing pauses until a truncated time, e.g.
            // Time.time 12.7 gives stopMiniTankFireing 15, a 2.3-second pause.
            if (countBullets > 14)
            {
                countBullets = 0;
                stopMiniTankFireing = (int)(3+Time.time);
                isMachineFire = false;
            }
        }
    }
}
