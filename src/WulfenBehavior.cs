/*
 * Steers a nav agent that chases the target while inRange is set and a ray toward the target hits
 * it first. Otherwise, every searchRate seconds it wanders to a random point up to 100 units away.
 * Within arrivalDistance of a seen target it freezes time and shows the QTE. Pressing Jump while
 * holding a weapon spends the weapon, blinds the wolf and sends it fleeing at double speed. The
 * eye material glows red while hunting and yellow otherwise.
 */
using UnityEngine;

public class WulfenBehavior : MonoBehaviour
{
    public Transform target;
    UnityEngine.AI.NavMeshAgent agent;
    public float searchRate = 2f;
    public float timeRemaining = 2f;
    public float aggroSpeed = 10f;
    public float normalSpeed = 4f;
    public float arrivalDistance = 3f;
    public static bool inRange;
    bool blind;
    [SerializeField] GameObject QTE;
    [SerializeField] AudioSource yelp;
    Animator anim;
    public Material wulfEyes;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // Static, so it outlives a reload that ended with the player inside the cone.
        inRange = false;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 direction = (target.position - this.transform.position).normalized;

        if (Vector3.Distance(this.transform.position, agent.destination) > arrivalDistance)
        {
            anim.SetBool("Moving", true);
            // Animation speed follows agent speed: the normal speed of 4 plays at about 0.57 and
            // the aggro speed of 10 at about 1.43.
            anim.speed = agent.speed / 7;
        }
        else
        {
            anim.SetBool("Moving", false);
            anim.speed = 1;
        }

        RaycastHit hit;

        if (Physics.Raycast(transform.position, direction, out hit))
        {
            // Blind is cleared only by the next wander, which waits for timeRemaining to reach
            // zero. After a flee, that wait is 30 seconds.
            if (hit.transform == target && inRange && !blind)
            {
                Debug.Log("Found you fucker.");
                agent.speed = aggroSpeed;
                agent.SetDestination(target.position);
                timeRemaining = searchRate;
                wulfEyes.SetColor("_EmissionColor", Color.red);
            }
            else if (timeRemaining <= 0)
            {
                blind = false;
                agent.speed = normalSpeed;

                // onUnitSphere with y set to zero gives a flat offset of up to 100 units, shorter
                // when the sampled point is steeper.
                Vector3 newDestination = Random.onUnitSphere * 100;
                newDestination.y = 0;
                 
                agent.SetDestination(transform.position + newDestination);
                timeRemaining = searchRate;
                wulfEyes.SetColor("_EmissionColor", Color.yellow);
            }
        }
        timeRemaining -= Time.deltaTime;

        if (Vector3.Distance(transform.position,target.position) < arrivalDistance && inRange && !blind)
        {
            Time.timeScale = 0;
            QTE.SetActive(true);

            if (Input.GetButtonDown("Jump") && Inventory.weaponCount > 0)
            {
                QTE.SetActive(false);
                agent.speed = aggroSpeed * 2;

                Vector3 newDestination = Random.onUnitSphere * 200;
                newDestination.y = 0;

                agent.SetDestination(transform.position + newDestination);
                timeRemaining = searchRate * 3;
                blind = true;

                wulfEyes.SetColor("_EmissionColor", Color.yellow);

                Inventory.weaponCount--;

                yelp.Play();
                timeRemaining = 30;
                Time.timeScale = 1;
            }
        }

    }
}
