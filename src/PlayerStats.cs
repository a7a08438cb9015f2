/*
 * Keeps warmth and sanity in statics that Inventory raises, the wind lowers through
 * DamageTemperature, and Update drains or restores. Outside the cabin, sanity drains while warmth
 * creeps back to its maximum. Inside, both recover, and each repair adds one point per second to
 * both rates. Shelter triggers block wind damage, and either stat reaching zero sets the lose
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    [SerializeField] float maxTemperature = 100f;
    [SerializeField] Color normalTempColor;
    [SerializeField] Color bonusTempColor;
    [SerializeField] float temperatureRecoveryRate = 0.5f;
    [SerializeField] float sanityRecoveryRate = 2f;
    [SerializeField] float sanityLossRate = 1f;
    /// <summary>
    /// Unity does not serialize static fields, so the inspector does not set these; Start refills
    /// the current values from maxTemperature and maxSanity.
    /// </summary>
    [SerializeField] public static float currentTemperature = 100f;
    [SerializeField] public static float currentSanity = 100f;
    [SerializeField] public static float maxSanity = 100f;

    [SerializeField] Image temperatureMeter;
    [SerializeField] Image sanityMeter;

    [SerializeField] bool sheltered;
    [SerializeField] bool home;

    /// <summary>
    /// Statics outlive scene loads, so both stats are refilled when the player is created.
    /// </summary>
    void Start()
    {
        currentTemperature = maxTemperature;
        currentSanity = maxSanity;
    }

    /// <summary>
    /// Reached by SendMessage from DirectionalWind each frame its ray hits the player. An intensity
    /// of 5 removes 5 warmth per second, never going below zero, unless the player is sheltered.
    /// </summary>
    void DamageTemperature(float intensity)
    {
        if (!sheltered) { currentTemperature = Mathf.MoveTowards(currentTemperature, 0, Time.deltaTime * intensity); }        
    }

    void Update ()
    {
        // Either stat reaching zero loses the game; checked before the recovery below lifts
        // warmth off zero again.
        if (currentSanity <= 0 || currentTemperature <= 0)
        {
            GameManager.lose = true;
        }

        // Above maxTemperature the meter stays full, and the bonus colour marks the extra warmth
        // from food.
        temperatureMeter.fillAmount = currentTemperature / maxTemperature;
        if (currentTemperature > maxTemperature)
        {
            temperatureMeter.color = bonusTempColor;
        }
        else
        {
            temperatureMeter.color = normalTempColor;
        }

        if (!home)
        {
            currentSanity = Mathf.MoveTowards(currentSanity, 0, Time.deltaTime * sanityLossRate);
            // Moving toward the maximum also pulls food bonus warmth back down, at 0.5 per second
            // by default.
            currentTemperature = Mathf.MoveTowards(currentTemperature, maxTemperature, Time.deltaTime * temperatureRecoveryRate);  
        }
        else
        {
            // With repairLevel 3, sanity comes back at 2 + 3 = 5 per second, and warmth at 0.5 + 3
            // = 3.5 per second.
            currentSanity = Mathf.MoveTowards(currentSanity, maxSanity, Time.deltaTime * (sanityRecoveryRate + CabinState.repairLevel));
            currentTemperature = Mathf.MoveTowards(currentTemperature, maxTemperature, Time.deltaTime * (temperatureRecoveryRate + CabinState.repairLevel));
        }
        
        sanityMeter.fillAmount = currentSanity / maxSanity;
	}

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "SafeZone")
        {
            sheltered = true;
            // The cabin zone is told apart from other shelters by its object name, so renaming it
            // stops home recovery.
            if (coll.name == "CabinSafeZone")
            {
                home = true;
            }
        }
        
    }

    void OnTriggerExit (Collider coll)
    {
        if (coll.tag == "SafeZone")
        {
            sheltered = false;
            if (coll.name == "CabinSafeZone")
            {
                home = false;
            }
            
        }
    }
}
