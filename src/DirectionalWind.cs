/*
 * Circles the parent around the world up axis and casts a ray forward every frame. When the first
 * thing the ray hits is tagged Player, it sends DamageTemperature with the intensity and, if
 * debugging is on, draws the ray as a line.
 */
using UnityEngine;

public class DirectionalWind : MonoBehaviour
{
    [SerializeField] bool debugRaycast = true;
    [SerializeField] float rotationSpeed = 1f;

    LineRenderer line;
    [SerializeField] [Range(0,10)] int intensity;

    void Start()
    {
        line = GetComponent<LineRenderer>();
        // Facing the parent first makes the ray point inward at the centre of the orbit, and
        // RotateAround then turns the heading along with the position.
        transform.LookAt(transform.parent);
    }

    // Update is called once per frame
    void Update ()
    {        
        transform.RotateAround(transform.parent.position, Vector3.up,Time.deltaTime * rotationSpeed);

        RaycastHit rayInfo;

        if (Physics.Raycast(transform.position, transform.forward, out rayInfo))
        {
            if (rayInfo.transform.tag == "Player")
            {
                if (debugRaycast)
                {
                    line.enabled = true;
                    line.SetPosition(0, transform.position);
                    line.SetPosition(1, rayInfo.point);
                }
                    
                rayInfo.transform.SendMessage("DamageTemperature", intensity);
            }
            else
            {
                line.enabled = false;
            }
        }
        else
        {
            line.enabled = false;
        }
	}
}
