/*
 * Hides its mesh at start, then shows or hides it when it gets the Enable and Disable messages.
 */
using UnityEngine;

public class Highlight : MonoBehaviour
{
    MeshRenderer rend;

    void Start()
    {
        rend = GetComponent<MeshRenderer>();
        rend.enabled = false;
    }

    void Enable ()
    {
        rend.enabled = true;
    }

    void Disable ()
    {
        rend.enabled = false;
    }
}
