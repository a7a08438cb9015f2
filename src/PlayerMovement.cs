/*
 * Drives the player's rigidbody from input unless halted, turns the model to face the input and
 * sets the Moving animation flag. Each frame it also casts a ray up from one unit above the
 * player, sends Fade to any Roof it hits, and snaps the player back after any jump of more than
 * five units.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] float speed = 5f;
    [SerializeField] Transform characterModel;
    Rigidbody rig;
    Animator animator;

    public bool halted = false;
    Vector3 lastPos;

    // Use this for initialization
    void Start()
    {
        rig = GetComponent<Rigidbody>();
        animator = GetComponentInChildren<Animator>();
        lastPos = transform.position;
    }

    // Update is called once per frame
    void Update () 
    {
        if (Vector3.Distance(transform.position,lastPos) > 5f)
        {
            // The player is returned to the previous spot at height 0.63.
            lastPos.y = 0.63f;
            transform.position = lastPos;
        }

        float inputX = Input.GetAxis("Horizontal");
        float inputZ = Input.GetAxis("Vertical");

        // Normalised so diagonals are no faster: Horizontal 1 with Vertical 1 gives about 0.71 on
        // each axis before speed is applied.
        Vector3 rigDir = new Vector3(inputX, 0, inputZ).normalized;

        RaycastHit rayInfo;
        Vector3 start = transform.position + Vector3.up;
        Vector3 dir = transform.TransformDirection(Vector3.up);

        if (Physics.Raycast(start, dir, out rayInfo))
        {
            if (rayInfo.transform.tag == "Roof")
            {
                rayInfo.transform.SendMessage("Fade");
            }
        }

        if ((inputX != 0 || inputZ != 0) && !halted)
        {
            characterModel.rotation = Quaternion.LookRotation(new Vector3(inputX, 0, inputZ), Vector3.up);
            animator.SetBool("Moving", true);
        }
        else
        {
            animator.SetBool("Moving", false);
        }

        // While halted, the velocity that Inventory zeroed is left as it is, so the body stays
        // still until EnableMovement runs.
        if (!halted)
        {
            rig.velocity = rigDir * speed;
        }

        lastPos = transform.position;
        
    }
}
