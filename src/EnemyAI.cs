/*
 * Drives an enemy that follows the Player-tagged object on the NavMesh, shoots it when a forward
 * raycast hits it, and dies and sinks when its health runs out. While AIActive, Update runs
 * targeting, distance, raycast, behavior and animator steps in that order: the behavior step needs
 * this frame's distance, and the raycast's playerInSight feeds both later steps. TakeDamage only
 * lowers health and raises takenDamage; the next frame turns that into death handling or a hit
 * reaction. Health and damage are set from the heist difficulty once at Start.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(NavMeshAgent))]
[RequireComponent(typeof(CapsuleCollider))]
class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// The fixed values here replace whatever the inspector holds for raycast distance, sink speed
    /// and smoothing. The difficulty adjustments run once, on the inspector health.
    /// </summary>
    private void Start()
    {
        AIActive = true;
        playerTarget = GameObject.FindGameObjectWithTag("Player");
        m_agent = GetComponent<NavMeshAgent>();
        m_animator = GetComponent<Animator>();
        m_collider = GetComponent<CapsuleCollider>();
        m_AudioSource = GetComponent<AudioSource>();

        DeactivateMuzzleFlash();
        shootingRaycastDistance = 100f;
        sinkSpeed = 0.25f;
        movementSmoothing = 2f;
        AdjustHealthVariable();
        AdjustDamageVariable();
    }

    private void Update()
    {
        // AIActive goes false five seconds after this enemy dies, or when the player dies. In the
        // sinking branch, with sinkSpeed 0.25 and a 50-unit journey, reaching the end would take
        // 200 s, but destruction comes 10 s later, after about 2.5 units.
        if (AIActive)
        {
            SetTarget();
            UpdateDistances();
            UpdatePhysics();
            UpdateBehavior();
            UpdateAnimator();
        }
        //Sinking
        else
        {
            // Distance moved = time * speed.
            float distCovered = (Time.time - startTime) * sinkSpeed;

            // Fraction of journey completed = current distance divided by total distance.
            float fractionOfJourney = distCovered / journeyLength;

            // Set our position as a fraction of the distance between the markers.
            transform.position = Vector3.Lerp(startMarker, endMarker, fractionOfJourney);
        }
    }

    public void SetTarget()
    {
        // Path updates stop once dead. They are also skipped if no Player-tagged object was found
        // at Start.
        if (isDead)
        {
            return;
        }

        if (playerTarget)
        {
            m_agent.SetDestination(playerTarget.transform.position);
        }
    }

    //Update distances for behavior
    public void UpdateDistances()
    {
        // Full 3D distance, so a height difference also counts toward the behavior bands.
        distanceFromTarget = Vector3.Distance(playerTarget.transform.position, transform.position);
    }

    //Detect target ahead for shooting
    public void UpdatePhysics()
    {
        //We gotta shoot, but first disable fire, we shoot when we see raycast successful
        DeactivateMuzzleFlash();
        RaycastHit hit;
        // Ray normalises its direction, so the scaling only lengthens the debug line; the Raycast
        // call below is given no maximum distance.
        Ray shootingRay = new Ray(shootingPosition.transform.position, shootingPosition.transform.forward * shootingRaycastDistance);
        Debug.DrawRay(shootingPosition.transform.position, shootingPosition.transform.forward * shootingRaycastDistance, Color.red);
        // Only a living enemy whose ray hits the Player-tagged collider sees the player and can
        // shoot; a ray that hits nothing clears both.
        if (Physics.Raycast(shootingRay, out hit))
        {
            Debug.Log("Raycast Hitting");
            if (hit.transform.tag.Equals("Player") && !isDead)
            {
                playerInSight = true;
                canShoot = true;
            }
            else
            {
                playerInSight = false;
                canShoot = false;
                DeactivateMuzzleFlash();
            }
        }
        else
        {
            playerInSight = false;
            canShoot = false;
        }
        if (canShoot && Time.time >= nextTimeToFire)
        {
            Debug.Log("Shooting");
            // Sets the next allowed shot time. With fireRate 15 the gap is 1/15 ≈ 0.067 s, and
            // since nextTimeToFire starts at 0 the first shot is immediate.
            nextTimeToFire = Time.time + 1f / fireRate;
            Shoot();
        }
        if (isDead)
        {
            Debug.Log("##########DISABLING COLLIDER###########");
            // Once dead the collider stays off, so later raycasts pass through the body.
            m_collider.enabled = false;
        }
    }

    //Set the enemy position based on some stack condition and health
    public void UpdateBehavior()
    {
        //Dead State
        if (health <= 0 && !isDead)
        {
            // Runs only on the first frame health is at or below zero, because isDead is set right
            // away. The kill stat is saved only when the stats manager exists.
            health = 0;
            //This is our first time death
            isDead = true;
            m_AudioSource.clip = deathSound;
            m_AudioSource.Play();
            if (HeistGame.PlayerStatsManager.instance)
            {
                HeistGame.PlayerStatsManager.instance.playerStats.Kills++;
                HeistGame.PlayerStatsManager.instance.SaveDBData();
            }
            else
            {
                ExtendedUnityEngine.XDebug.LogRed("PlayerStatsManager Not Found", "**********");
            }
            enemyState = EnemyBehavior.DEAD;
            m_agent.speed = 0f;
            // Agent speed is zeroed before the agent is disabled. InitiateDeathProtocol then
            // follows five seconds later.
            AddKillScore();
            m_agent.enabled = false;
            Debug.Log("REMOVING INDICATOR");
            Greyman.OffScreenIndicator.instance.RemoveIndicator(this.gameObject.transform);
            Invoke("InitiateDeathProtocol", 5f);
            return;
        }

        if (isDead)
        {
            return;
        }

        if (distanceFromTarget <= walkingDistance && !isDead)
        {
            Debug.Log("Lookin at Player");
            // Uses its own y, so the enemy turns only around the vertical axis and does not tilt
            // toward the player.
            transform.LookAt(new Vector3(playerTarget.transform.position.x, transform.position.y, playerTarget.transform.position.z));
        }
        //RUNNING WHEN IN RANGE
        if (distanceFromTarget < runningDistance && distanceFromTarget > walkingDistance)
        {
            // State bands with the defaults idle 1, walk 4, run 100: distance 50 runs, 3 or
            // exactly 4 walks, and 0.5 idles. Beyond 100 no branch matches, so the previous state
            // and speed are kept.
            enemyState = EnemyBehavior.RUN;
            // Moves the agent speed toward its target by a share of the gap each frame. At 60 fps
            // with smoothing 2 that share is about 0.033, so the change is gradual.
            m_agent.speed = Mathf.Lerp(m_agent.speed, runningSpeed, movementSmoothing * Time.deltaTime);
            m_animator.SetBool("InPosition", false);
        }
        //WALK
        else if (distanceFromTarget <= walkingDistance && distanceFromTarget > idleDistance)
        {
            enemyState = EnemyBehavior.WALK;
            m_agent.speed = Mathf.Lerp(m_agent.speed, walkingSpeed, movementSmoothing * Time.deltaTime);
            m_animator.SetBool("InPosition", false);
        }
        //IDLE
        else if (distanceFromTarget <= idleDistance)
        {
            enemyState = EnemyBehavior.IDLE;
            m_agent.speed = Mathf.Lerp(m_agent.speed, idleSpeed, movementSmoothing * Time.deltaTime);
            m_animator.SetBool("InPosition", true);
        }

        //SHOOTING
        else if (playerInSight && distanceFromTarget <= idleDistance)
        {
            enemyState = EnemyBehavior.SHOOT;
            m_agent.speed = Mathf.Lerp(m_agent.speed, idleSpeed, movementSmoothing * Time.deltaTime);
        }
    }

    //Update the animator based on locomotion and other states
    public void UpdateAnimator()
    {
        //Update the animator parameters
        switch (enemyState)
        {
            case EnemyBehavior.IDLE:
                // Speed blends toward 0, 0.5 or 1 for idle, walk and run, at the same smoothing
                // rate as the agent speed.
                m_animator.SetFloat("Speed", Mathf.Lerp(m_animator.GetFloat("Speed"), 0.0f, movementSmoothing * Time.deltaTime));
                break;
            case EnemyBehavior.WALK:
                m_animator.SetFloat("Speed", Mathf.Lerp(m_animator.GetFloat("Speed"), 0.5f, movementSmoothing * Time.deltaTime));
                break;
            case EnemyBehavior.RUN:
                m_animator.SetFloat("Speed", Mathf.Lerp(m_animator.GetFloat("Speed"), 1f, movementSmoothing * Time.deltaTime));
                break;
            case EnemyBehavior.HIT:
                m_animator.SetFloat("Speed", Mathf.Lerp(m_animator.GetFloat("Speed"), 0.0f, movementSmoothing * Time.deltaTime));
                break;
            case EnemyBehavior.DEAD:
                // Death snaps Speed to 0 instead of blending it.
                m_animator.SetFloat("Speed", 0f);
                m_animator.SetBool("InPosition", false);
                if (!m_animator.GetBool("isDead"))
                {
                    m_animator.SetBool("isDead", true);
                }
                break;
            default:
                break;
        }

        //HIT
        if (takenDamage && !inReaction)
        {
            takenDamage = false;
            // Alternates HitID between 0 and 1 so consecutive hits play different reactions.
            // Several TakeDamage calls between two frames add only one bulletHits.
            if (hitID == 0)
            {
                hitID = 1;
            }
            else
            {
                hitID = 0;
            }
            m_animator.SetTrigger("Hit");
            m_animator.SetInteger("HitID", hitID);
            if (HeistGame.PlayerStatsManager.instance)
            {
                HeistGame.PlayerStatsManager.instance.playerStats.bulletHits++;
                HeistGame.PlayerStatsManager.instance.SaveDBData();
            }
            else
            {
                ExtendedUnityEngine.XDebug.LogRed("PlayerStatsManager Not Found", "**********");
            }
        }

        // SHOOTING ANIMATION
        if (playerInSight)
        {
            // The trigger is set again on every frame the player stays in sight.
            m_animator.SetTrigger("Shoot");
        }
        else
        {
            m_animator.SetBool("InPosition", false);
        }
    }

    [Header("Health Stuff")]
    public int health = 100;
    public void TakeDamage(int damage)
    {
        Debug.Log("TakingDamage" + damage);
        // Health may go below zero here; UpdateBehavior clamps it to 0 when it handles the death.
        health -= damage;

        takenDamage = true;
    }

    //Shooting and distances
    [Header("Shooting")]
    public GameObject shootingPosition;
    public float shootingDistance = 2;
    public float shootingRaycastDistance;
    public bool playerInSight;


    [Header("Locomotion")]
    public float idleDistance = 1;
    public float walkingDistance = 4;
    public float runningDistance = 100;
    public float walkingSpeed = 2;
    public float runningSpeed = 5;
    public float idleSpeed;

    private int hitID;
    private int deathID;
    private bool inReaction;

    [Header("WeaponStuff")]
    [Range(1, 20)]
    public float fireRate = 15f;
    [Range(1, 20)]
    public float damage = 3.5f;
    private bool canShoot;
    public GameObject muzzleFlash;
    private float nextTimeToFire = 0f;

    [Header("Sounds")]
    public AudioSource m_AudioSource;
    public AudioClip deathSound;
    public AudioClip fireSound;

    //Shoot
    public void Shoot()
    {
        if (muzzleFlash)
        {
            ActivateMuzzleFlash();
        }
        // SendMessage does not convert, so the int that TakeDamage takes is passed. DontRequireReceiver
        // means no error is raised if the player has no TakeDamage method.
        playerTarget.SendMessage("TakeDamage", (int)damage, SendMessageOptions.DontRequireReceiver);
        // Shares the AudioSource with the death sound, so each shot restarts that source with the
        // fire clip.
        m_AudioSource.clip = fireSound;
        m_AudioSource.Play();
    }
    /// <summary>
    /// The flash stays on only until the next frame's UpdatePhysics turns it off.
    /// </summary>
    private void ActivateMuzzleFlash()
    {
        if (muzzleFlash)
        {
            muzzleFlash.SetActive(true);
        }

    }
    private void DeactivateMuzzleFlash()
    {
        if (muzzleFlash)
        {
            muzzleFlash.SetActive(false);
        }
    }

    void AddKillScore()
    {
        // Only removes this enemy from the spawner's population; the kill stat is counted in
        // UpdateBehavior.
        Debug.Log("$$$$$$ ADDING KILL SCORE $$$$$");
        HeistGame.HesitGameSetter.instance.enemySpawner.RemoveEnemyFromPopulation(this.gameObject);
    }

    void InitiateDeathProtocol()
    {
        // Switches Update to the sinking branch and sets the sink path straight down 50 units.
        // Destruction comes 10 s after this, 15 s after death.
        AIActive = false;
        DestroyMe();

        startTime = Time.time;
        startMarker = transform.position;
        endMarker = new Vector3(startMarker.x, startMarker.y - 50f, startMarker.z);
        // Calculate the journey length.
        journeyLength = Vector3.Distance(startMarker, endMarker);

    }

    //Adjust Health Variable Based on Difficulty
    void AdjustHealthVariable()
    {
        if (HeistGame.HeistManager.instance)
        {
            switch (HeistGame.HeistManager.instance.currentHeist.difficulty)
            {
                case HeistGame.Difficulty.Easy:
                    // Scales the inspector health: 100 becomes 60 on Easy, 80 on Medium, 100 on
                    // Hard and 120 on Brutal. Without a HeistManager the inspector value stays.
                    health = (int)(health * 0.6f);
                    break;
                case HeistGame.Difficulty.Medium:
                    health = (int)(health * 0.8f);
                    break;
                case HeistGame.Difficulty.Hard:
                    health = (int)(health * 1f);
                    break;
                case HeistGame.Difficulty.Brutal:
                    health = (int)(health * 1.2f);
                    break;
                default:
                    break;
            }
        }
    }

    void AdjustDamageVariable()
    {
        if (HeistGame.HeistManager.instance)
        {
            // Replaces damage outright instead of scaling it.
            switch (HeistGame.HeistManager.instance.currentHeist.difficulty)
            {
                case HeistGame.Difficulty.Easy:
                    damage = 3f;
                    break;
                case HeistGame.Difficulty.Medium:
                    damage = 5f;
                    break;
                case HeistGame.Difficulty.Hard:
                    damage = 5f;
                    break;
                case HeistGame.Difficulty.Brutal:
                    damage = 7f;
                    break;
                default:
                    break;
            }
        }
    }

    public void DestroyMe()
    {
        Destroy(this.gameObject, 10f);
    }

    //SINKING
    private float sinkSpeed = 1f;
    [HideInInspector]
    public bool AIActive;
    private Vector3 startMarker;
    private Vector3 endMarker;
    private float startTime;
    private float journeyLength;

    [Header("Pathfinding and Targeting")]
    public GameObject playerTarget;
    [Range(0, 1)]
    [Tooltip("Speed of Agent")]
    public float agentSpeed;
    public float distanceFromTarget;
    private float movementSmoothing;
    public EnemyBehavior enemyState;
    private NavMeshAgent m_agent;
    private Animator m_animator;
    private CapsuleCollider m_collider;
    public bool takenDamage;
    public bool isDead;
    private bool hitAnimplayed;
}
