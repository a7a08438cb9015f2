/*
 * Shows a cost panel while the player is in its trigger. On Jump, it spends boards and nails from
 * the static inventory, swaps the broken object for the repaired one, raises the cabin repair
 * level once and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class Repairable : MonoBehaviour
{
    [SerializeField] GameObject RepairedObject;
    [SerializeField] GameObject BrokenObject;
    [SerializeField] GameObject CostUI;
    [SerializeField] int boardCost = 1;
    [SerializeField] int nailCost = 1;
    [SerializeField] string flavorText;
    bool inRange;

    void OnTriggerEnter (Collider coll)
    {
        if (coll.tag == "Player")
        {
            CostUI.SetActive(true);
            // The panel is placed once, on entry, at this object's screen position, and does not
            // follow the camera after that.
            CostUI.transform.position = Camera.main.WorldToScreenPoint(transform.position);
            string uiText = flavorText + "\n\nRequired:\n" + boardCost + " boards\n" + nailCost + " nails";
            CostUI.GetComponentInChildren<Text>().text = uiText;
            inRange = true;
        }
    }

    void OnTriggerExit (Collider coll)
    {
        if (coll.tag == "Player")
        {
            CostUI.SetActive(false);
            inRange = false;
        }
    }

    void Update ()
    {
        if (Input.GetButtonDown("Jump") && inRange)
        {
            Repair();
        }
    }

    void Repair ()
    {
        // Without enough of both, nothing is spent and the panel stays up.
        if (Inventory.boardCount >= boardCost && Inventory.nailCount >= nailCost)
        {
            CostUI.SetActive(false);
            Inventory.boardCount -= boardCost;
            Inventory.nailCount -= nailCost;
            BrokenObject.SetActive(false);
            RepairedObject.SetActive(true);
            CabinState.repairLevel++;
            Destroy(gameObject);
        }
    }

}
