/*
 * Once isAffraid is set, sends the civilian to a random escape point and eases its agent speed and
 * animation toward a run. After a short delay it plays a random afraid clip and removes itself 15
 * seconds later.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(NavMeshAgent))]
public class CivilianAI : MonoBehaviour {

    [Header("Pathfinding and Targeting")]
    public GameObject[] randomWayPoints;
    public GameObject[] randomEscapePoints;
    [Range(0, 1)]
    [Tooltip("Speed of Agent")]
    public float agentSpeed;

    [Header("Sounds")]
    public AudioSource m_AudioSource;
    public AudioClip deathSound;
    public AudioClip[] afraidSounds;

    public bool isAffraid;
    /// <summary>
    /// Latch that makes the destination and the delayed Speak call happen only on the first afraid
    /// frame.
    /// </summary>
    bool isEscaping;

    NavMeshAgent m_agent;
    Animator m_animator;
    float movementSmoothing;

    // Use this for initialization
    void Start()
    {
        m_agent = GetComponent<NavMeshAgent>();
        m_animator = GetComponent<Animator>();

        m_AudioSource = GetComponent<AudioSource>();

        m_animator.SetFloat("Speed", 0);
        m_agent.speed = 0;
        movementSmoothing = 2f;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAffraid)
        {
            if (!isEscaping)
            {
                isEscaping = true;

                System.Random rand = new System.Random();

                // Needs at least one escape point; the upper bound of Next is exclusive, so every
                // index it returns is valid.
                int pointIndex = rand.Next(0, randomEscapePoints.Length);
                m_agent.SetDestination(randomEscapePoints[pointIndex].transform.position);

                // The delay is 0, 1 or 2 whole seconds, because Next(0, 3) excludes 3.
                Invoke("Speak", rand.Next(0, 3));
            }
            // Closes a fixed share of the gap each frame: at 60 fps the factor is about 0.033, so
            // speed goes from 0 to about 0.17 in the first frame.
            m_agent.speed = Mathf.Lerp(m_agent.speed, 5, movementSmoothing * Time.deltaTime);
            m_animator.SetFloat("Speed", Mathf.Lerp(m_animator.GetFloat("Speed"), 1, movementSmoothing * Time.deltaTime));
        }
    }
    /// <summary>
    /// Says a random line from the afraidSounds resource
    /// </summary>
    public void Speak()
    {
        Debug.Log("Speaking");
        System.Random rand = new System.Random();

        int pointIndex = rand.Next(0, afraidSounds.Length);
        m_AudioSource.clip = afraidSounds[pointIndex];
        m_AudioSource.Play();

        DestroyMe();
    }
    /// <summary>
    /// Destroys the Gameobject after a certain Delay
    /// </summary>
    public void DestroyMe()
    {
        // The object is destroyed 15 seconds after Speak runs.
        Destroy(this.gameObject, 15f);
    }
}
