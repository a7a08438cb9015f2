/*
 * Counts cabin repairs in a static that each scene load resets, copies it into an inspector field
 * every frame, and sets the win flag at seven.
 */
using UnityEngine;

public class CabinState : MonoBehaviour
{
    private void OnLevelWasLoaded() 
    {
        repairLevel = 0;                           
    }     
	
	// Update is called once per frame

    private void Update() 
    {
        _repairLevel = repairLevel; 

        if (repairLevel == 7) GameManager.win = true;            
	}

    public static int repairLevel;
    public int _repairLevel;
}
