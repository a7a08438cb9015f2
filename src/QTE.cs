/*
 * Whenever enabled, counts down from maxTime in unscaled time while filling a meter, and sets the
 * lose flag once the time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class QTE : MonoBehaviour
{
    [SerializeField] float maxTime = 3;
    float currentTime = 3;
    [SerializeField] Image meter;
   
    void OnEnable()
    {
        currentTime = maxTime;
    }

    // Update is called once per frame
    void Update ()
    {
        if (currentTime > 0)
        {
            // Unscaled, because the wolf sets timeScale to zero while this is showing.
            currentTime -= Time.unscaledDeltaTime;
            meter.fillAmount = currentTime / maxTime;
        }
        else
        {
            GameManager.lose = true;
        }
	}
}
