/*
 * Keeps its renderer hidden until its position first falls strictly inside the main camera's
 * viewport, then shows it and removes this component.
 */
using UnityEngine;

public class IconLogic : MonoBehaviour
{
    Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
        rend.enabled = false;
    }

    void Update()
    {
        Vector3 mapSpot = Camera.main.WorldToViewportPoint(transform.position);

        if (mapSpot.x > 0 && mapSpot.x < 1 && mapSpot.y > 0 && mapSpot.y < 1)
        {
            rend.enabled = true;
            Destroy(this);
        }

    }

}
