/*
 * Fires the animator's Flash trigger when Inventory sends the Flash message.
 */
using UnityEngine;

public class UIFlash : MonoBehaviour
{
    Animator animator;
    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    void Flash()
    {
        animator.SetTrigger("Flash");
    }

}
