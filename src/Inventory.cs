/*
 * Tracks the player's pickups in static counters that other scripts read and spend, and writes
 * them to UI text every frame. Holding Jump arms a pick flag. While a tagged item stays in the
 * trigger, it is counted and destroyed, the player is frozen for the length of its sound, and the
 * matching UI icon is told to Flash. The Use methods spend food to raise warmth and sanity.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    AudioSource source;
    /// <summary>
    /// True from the frame Jump goes down until the frame it comes up, so holding Jump picks up any
    /// item that stays in the trigger.
    /// </summary>
    bool pickCommand;

    [SerializeField] Text inventoryText;

    /// <summary>
    /// Static, so Repairable and WulfenBehavior can read and spend these counts without a
    /// reference. Unity does not serialize static fields, so they start from Start's zeroing rather
    /// than from inspector values.
    /// </summary>
    [SerializeField] static public int boardCount;
    [SerializeField] Transform boardIcon;
    [SerializeField] public AudioClip boardSound;
    [SerializeField] Text boardText;

    [SerializeField] static public int nailCount;
    [SerializeField] Transform nailIcon;
    [SerializeField] public AudioClip nailSound;
    [SerializeField] Text nailText;

    /// <summary>
    /// Knife, Axe and Crowbar pickups all add to this one count, which WulfenBehavior spends when
    /// the player fights off the wolf.
    /// </summary>
    [SerializeField] static public int weaponCount;
    [SerializeField] Transform weaponIcon;
    [SerializeField] Text weaponText;

    [SerializeField] static public int knifeCount;
    [SerializeField] public AudioClip knifeSound;
    [SerializeField] static public int axeCount;
    [SerializeField] public AudioClip axeSound;
    [SerializeField] static public int crowbarCount;
    [SerializeField] public AudioClip crowbarSound;
    [SerializeField] static public int shellCount;
    [SerializeField] public AudioClip shellSound;

    [SerializeField] static public int jerkyCount;
    [SerializeField] public AudioClip jerkySound;
    [SerializeField] Transform jerkyButton;
    [SerializeField] Text jerkyText;

    [SerializeField] static public int beansCount;
    [SerializeField] public AudioClip beansSound;
    [SerializeField] Transform beansButton;
    [SerializeField] Text beansText;

    [SerializeField] static public int soupCount;
    [SerializeField] public AudioClip soupSound;
    [SerializeField] Transform soupButton;
    [SerializeField] Text soupText;



    void Start()
    {
        source = GetComponent<AudioSource>();
        // Static counts survive scene reloads, so they are zeroed here and a replay starts empty.
        boardCount = 0;
        nailCount = 0;
        weaponCount = 0;
        knifeCount = 0;
        axeCount = 0;
        crowbarCount = 0;
        shellCount = 0;

        jerkyCount = 0;
        beansCount = 0;
        soupCount = 0;
    }
    // Update is called once per frame
    void Update ()
    {
        // Written every frame so that spending done elsewhere, such as repairs or fights, shows at
        // once.
        boardText.text = boardCount.ToString();
        nailText.text = nailCount.ToString();
        jerkyText.text = jerkyCount.ToString();
        beansText.text = beansCount.ToString();
        soupText.text = soupCount.ToString();
        weaponText.text = weaponCount.ToString();

        if(Input.GetButtonDown("Jump"))
        {
            pickCommand = true;
        }

        if(Input.GetButtonUp("Jump"))
        {
            pickCommand = false;
        }
	}

    /// <summary>
    /// Runs on each physics step for each collider inside the trigger. Every overlapping object,
    /// tagged or not, gets Enable broadcast to it and its children, which shows a Highlight mesh
    /// where there is one. DontRequireReceiver keeps objects without a receiver from logging
    /// errors.
    /// </summary>
    void OnTriggerStay (Collider coll)
    {
        coll.BroadcastMessage("Enable", SendMessageOptions.DontRequireReceiver);
        if (pickCommand)
        {
            // A random pitch between 0.85 and 1.15 makes repeated pickup sounds vary.
            source.pitch = Random.Range(0.85f, 1.15f);
            // Tags not listed here fall through, and nothing is picked up even while Jump is held.
            switch (coll.tag)
            {
                case "Board":
                    // Each case follows one pattern. It counts the item and destroys it, halts the
                    // player and zeroes velocity so PlayerMovement stops driving the body, plays
                    // the item's clip, and schedules EnableMovement after the clip's length. A 1.5
                    // second clip freezes the player for 1.5 seconds of scaled time.
                    boardCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = boardSound;
                    Invoke("EnableMovement", boardSound.length);
                    boardIcon.SendMessage("Flash");
                    source.Play();
                    break;
                case "Nail":
                    nailCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = nailSound;
                    Invoke("EnableMovement", nailSound.length);
                    nailIcon.SendMessage("Flash");
                    source.Play();
                    break;
                case "Knife":
                    weaponCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = knifeSound;
                    Invoke("EnableMovement", knifeSound.length);
                    weaponIcon.SendMessage("Flash");
                    source.Play();
                    break;
                case "Axe":
                    weaponCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = axeSound;
                    Invoke("EnableMovement", axeSound.length);
                    weaponIcon.SendMessage("Flash");
                    source.Play();
                    break;
                case "Crowbar":
                    weaponCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = crowbarSound;
                    Invoke("EnableMovement", crowbarSound.length);
                    weaponIcon.SendMessage("Flash");
                    source.Play();
                    break;
                case "Bullet":
                    // Bullets raise the shell count and flash no icon.
                    shellCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = shellSound;
                    Invoke("EnableMovement", shellSound.length);
                    source.Play();
                    break;
                case "Jerky":
                    jerkyCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = jerkySound;
                    Invoke("EnableMovement", jerkySound.length);
                    source.Play();
                    // Food pickups flash the matching use button rather than an inventory icon.
                    jerkyButton.SendMessage("Flash");
                    break;
                case "Beans":
                    beansCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = beansSound;
                    Invoke("EnableMovement", beansSound.length);
                    source.Play();
                    beansButton.SendMessage("Flash");
                    break;
                case "Soup":
                    soupCount++;
                    Destroy(coll.gameObject);
                    GetComponent<PlayerMovement>().halted = true;
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    source.clip = soupSound;
                    Invoke("EnableMovement", soupSound.length);
                    source.Play();
                    soupButton.SendMessage("Flash");
                    break;

            }
        }    
        
    }

    void OnTriggerExit (Collider coll)
    {
        // Sends Disable as an object leaves the trigger, which hides any highlight that Enable
        // showed.
        coll.BroadcastMessage("Disable", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Reached only through Invoke by name after a pickup sound, so renaming it breaks those calls.
    /// </summary>
    void EnableMovement ()
    {
        GetComponent<PlayerMovement>().halted = false;
    }

    /// <summary>
    /// Warmth gets 10 with no cap here; PlayerStats shows anything above its maximum in the bonus
    /// colour and its Update draws it back down. Sanity gets 5, capped at maxSanity. With a maximum
    /// of 100, sanity 90 is below 95 and becomes 95, while sanity 97 is set to 100.
    /// </summary>
    public void UseJerky ()
    {
        // With none held, nothing changes.
        if (jerkyCount > 0)
        {
            jerkyCount--;
            PlayerStats.currentTemperature += 10;
            
            if (PlayerStats.currentSanity < PlayerStats.maxSanity - 5)
            {
                PlayerStats.currentSanity += 5;
            }
            else
            {
                PlayerStats.currentSanity = PlayerStats.maxSanity;
            }
        }
    }

    /// <summary>
    /// Same pattern with 20 warmth and 10 sanity: with a maximum of 100, sanity 85 becomes 95 and
    /// sanity 92 becomes 100.
    /// </summary>
    public void UseBeans()
    {
        if (beansCount > 0)
        {
            beansCount--;
            PlayerStats.currentTemperature += 20;

            if (PlayerStats.currentSanity < PlayerStats.maxSanity - 10)
            {
                PlayerStats.currentSanity += 10;
            }
            else
            {
                PlayerStats.currentSanity = PlayerStats.maxSanity;
            }

        }
    }
    /// <summary>
    /// Same pattern with 30 warmth and 15 sanity: with a maximum of 100, sanity 80 becomes 95 and
    /// sanity 86 becomes 100.
    /// </summary>
    public void UseSoup()
    {
        if (soupCount > 0)
        {
            soupCount--;
            PlayerStats.currentTemperature += 30;

            if (PlayerStats.currentSanity < PlayerStats.maxSanity - 15)
            {
                PlayerStats.currentSanity += 15;
            }
            else
            {
                PlayerStats.currentSanity = PlayerStats.maxSanity;
            }

        }
    }
}
