/*
 * Pauses time at start and counts Jump presses in the animator's Clickcount. The third press holds
 * the count at three, restores normal time and removes this component.
 */
using UnityEngine;

public class IntroAnimationController : MonoBehaviour
{
    Animator animator;
	
    void Start() 
    {
        Time.timeScale = 0;
        animator = GetComponent<Animator>();
    }

	void Update () 
    {
        if (Input.GetButtonDown("Jump"))
        {
            animator.SetInteger("Clickcount", animator.GetInteger("Clickcount") + 1);
            if (animator.GetInteger("Clickcount") >= 3)
            {
                animator.SetInteger("Clickcount", 3);
                Time.timeScale = 1;
                Destroy(this);
            }
        }
    }
}
