/*
 * Sets the wolf's static inRange flag while the player is inside this trigger cone, and every
 * WulfenBehavior shares that flag.
 */
using UnityEngine;

public class VisionCone : MonoBehaviour
{  
    void OnTriggerEnter (Collider coll)
    {
        if (coll.tag == "Player")
        {
            WulfenBehavior.inRange = true;
        }
    }

    void OnTriggerExit (Collider coll)
    {
        if (coll.tag == "Player")
        {
            WulfenBehavior.inRange = false;
        }
    }
}
