/*
 * Maps the number keys 1, 2 and 3 to eating jerky, beans and soup from the linked inventory. Each
 * use checks its own stock.
 */
using UnityEngine;

public class Hotkeys : MonoBehaviour
{
    [SerializeField] Inventory inventory;
    
	
	// Update is called once per frame
	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            inventory.UseJerky();
        }

        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            inventory.UseBeans();
        }

        if(Input.GetKeyDown(KeyCode.Alpha3))
        {
            inventory.UseSoup();
        }
    }
}
