/*
 * Destroys its own object lifetime seconds after Start, using a delayed call by name.
 */
using UnityEngine;

public class DestroyAfterTimer : MonoBehaviour
{
    public float lifetime = 6f;
	
	void Start ()
    {
        Invoke("Suicide", lifetime);
	}

    void Suicide()
    {
        Destroy(gameObject);
    }
}
