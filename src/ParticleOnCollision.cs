/*
 * Spawns the particle prefab at the centre of this renderer's bounds whenever the object enters a
 * trigger tagged Ground.
 */
using UnityEngine;

public class ParticleOnCollision : MonoBehaviour
{
    public GameObject particle;

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Ground")
        {
            Instantiate(particle, GetComponent<Renderer>().bounds.center, Quaternion.identity);
        }
    }
}
