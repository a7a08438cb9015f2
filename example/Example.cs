// The engine player's part: builds the two scenes in code, runs the frames on typed input and
// prints one line of what the screen would show. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's host from standard input: Begin loads the menu, each line holds input through
/// Host for some frames, and Screen reads the scene back by the object names that Menu and Level
/// give. Renaming an object there means renaming it in Screen.
/// </summary>
public static class Example
{
    static readonly Vector3 One = new Vector3(1, 1, 1);

    public static void Main()
    {
        Begin();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Type(line));
        }
    }

    public static void Begin()
    {
        // Scenes are indexed in this order, so Menu is index 0 and loads at once, and "Level" is
        // index 1. Start also clears the quit flag, resets the time scale and held input, and
        // reseeds Random.
        Host.Start(("Menu", Menu), ("Level", Level));
    }

    /// <summary>
    /// Takes "[frames] token…": runs that many frames of 0.02 s with the buttons and axes held,
    /// then returns the screen line. "click" clicks the start button once.
    /// </summary>
    public static string Type(string line)
    {
        string[] tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        // A failed parse leaves frames at 0 but counted false, so one frame still runs. "0" or a
        // negative count runs no frame and only reports. For example, "30 Horizontal=1 fire" holds
        // that axis at 1 and the button fire for 30 frames.
        bool counted = tokens.Length > 0 && int.TryParse(tokens[0], out frames);
        List<string> buttons = new List<string>();
        Dictionary<string, float> axes = new Dictionary<string, float>();
        foreach (string token in tokens.Skip(counted ? 1 : 0))
        {
            string[] axis = token.Split('=');
            // This acts while the line is parsed, before any frame runs. Once StartButton is gone,
            // as in the level, click does nothing.
            if (token == "click")
            {
                GameObject.Find("StartButton")?.GetComponent<LoadScene>().Load();
            }
            else if (axis.Length == 2)
            {
                // The invariant culture parses "0.5" the same in every locale. A value that isn't
                // a number throws FormatException, a repeated axis keeps its last value, and a
                // token with two '=' counts as a button.
                axes[axis[0]] = float.Parse(axis[1], CultureInfo.InvariantCulture);
            }
            else
            {
                buttons.Add(token);
            }
        }
        // Each line replaces the held set and releases anything it doesn't name. A button is down
        // only on the line's first frame, so naming it on two lines in a row gives no second
        // press.
        Host.Hold(buttons, axes);
        for (int i = 0; i < (counted ? frames : 1) && !Host.quit; i++)
        {
            Host.Frame(0.02f);
        }
        return Screen();
    }

    public static string Screen()
    {
        // Player exists only in the level, so its absence means the menu is showing.
        if (GameObject.Find("Player") == null)
        {
            return "menu whiteout " + F(Find<Image>("Whiteout").color.a) + " clicks " + Find<Animator>("Intro").GetInteger("Clickcount") + " timescale " + F(Time.timeScale);
        }
        List<string> parts = new List<string>();
        Vector3 player = Find<Transform>("Player").position;
        parts.Add("t " + F(Time.timeSinceLevelLoad) + " | player " + F(player.x) + " " + F(player.z));
        // bonus is shown while the meter colour equals Color.yellow within Color's per-channel
        // tolerance; that is the bonus colour Level gives.
        parts.Add("warmth " + Meter("TemperatureMeter") + (Find<Image>("TemperatureMeter").color == Color.yellow ? " bonus" : ""));
        parts.Add("sanity " + Meter("SanityMeter"));
        parts.Add(string.Join(" ", new[] { "board", "nail", "weapon", "jerky", "beans", "soup" }.Select(k => k + " " + Find<Text>(k + "Text").text)));
        // Every repair point's panel is named CostPanel, and Find takes the first active one in
        // creation order, so at most one cost shows. Its CostText child gives the text, with
        // newlines turned into spaces.
        Add(parts, "cost ", Find<Text>("CostPanel")?.text.Replace("\n", " "));
        Add(parts, "qte ", Find<Transform>("QTE") == null ? null : Meter("QTEMeter"));
        // sharedMaterial is read instead of material, because the material getter would give the
        // roof its own copy.
        string roof = F(Find<Renderer>("Roof").sharedMaterial.color.a);
        // Opaque is left out. Any alpha that formats as "1", such as 0.999, counts as opaque.
        Add(parts, "roof ", roof == "1" ? null : roof);
        // Highlights are children of the items made by Item, so these parent names are item kinds,
        // listed in creation order.
        Add(parts, "lit ", string.Join(" ", UnityEngine.Object.FindObjectsOfType<Highlight>().Where(h => h.GetComponent<Renderer>().enabled).Select(h => h.transform.parent.name)));
        Add(parts, "", Find<Renderer>("MapIcon").enabled ? "map icon" : null);
        int puffs = UnityEngine.Object.FindObjectsOfType<DestroyAfterTimer>().Length;
        Add(parts, "puffs ", puffs > 0 ? puffs.ToString() : null);
        WulfenBehavior wolf = Find<WulfenBehavior>("Wulfen");
        // An emission colour that was never set reads as transparent black, so neither eye word is
        // added.
        Color eyes = wolf.wulfEyes.GetColor("_EmissionColor");
        parts.Add("wolf " + F(wolf.transform.position.x) + " " + F(wolf.transform.position.z) + (eyes == Color.red ? " red" : eyes == Color.yellow ? " yellow" : ""));
        Add(parts, "", Find<Renderer>("Wind").enabled ? "wind" : null);
        return string.Join(" | ", parts);
    }

    static T Find<T>(string name) where T : Component
    {
        // Takes the first active object of that name, then searches it and its children. With no
        // such active object the result is null.
        return GameObject.Find(name)?.GetComponentInChildren<T>();
    }

    static string Meter(string name)
    {
        // fillAmount runs from 0 to 1, so 0.456 gives 45.6, rounded to "46%". MathF.Round takes
        // halves to even, so 0.125 gives 12.5 and then "12%".
        return F(MathF.Round(Find<Image>(name).fillAmount * 100)) + "%";
    }

    static void Add(List<string> parts, string label, string shown)
    {
        if (!string.IsNullOrEmpty(shown))
        {
            parts.Add(label + shown);
        }
    }

    static string F(float value)
    {
        // At most two decimals, trailing zeros dropped, dot separator: 3.14159 gives "3.14" and
        // 2.0 gives "2".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static void Menu()
    {
        Make("GameManager").AddComponent<GameManager>();
        GameObject intro = Make("Intro");
        intro.AddComponent<Animator>();
        intro.AddComponent<IntroAnimationController>();
        Image whiteout = Make("Whiteout").AddComponent<Image>();
        whiteout.color = new Color(1, 1, 1, 0);
        LoadScene start = Make("StartButton").AddComponent<LoadScene>();
        Host.Set(start, "whiteout", whiteout);
        Host.Set(start, "goalColor", new Color(1, 1, 1, 1));
        Host.Set(start, "levelToLoad", "Level");
    }

    /// <summary>
    /// Builds the level. Each Host.Set names a field of the component, and a wrong name makes
    /// GetField return null and Set throw. A field renamed in its class must therefore be renamed
    /// here.
    /// </summary>
    static void Level()
    {
        Make("GameManager").AddComponent<GameManager>();
        Make("CabinState").AddComponent<CabinState>();
        Box(Make("Ground", "Ground", new Vector3(0, -0.5f, 0)), new Vector3(200, 1, 200), false);

        GameObject player = Make("Player", "Player", new Vector3(0, 0.63f, 0));
        Box(player, One, false);
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        Inventory inventory = player.AddComponent<Inventory>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        PlayerStats stats = player.AddComponent<PlayerStats>();
        Host.Set(player.AddComponent<Hotkeys>(), "inventory", inventory);
        GameObject model = Make("Model", "Untagged", Vector3.zero, player);
        model.AddComponent<Animator>();
        Host.Set(movement, "characterModel", model.transform);
        // The camera is a child 20 units above the player, so it follows the player. With
        // orthographicSize 10 it shows 20 units along z and about 35.6 along x.
        Make("Main Camera", "MainCamera", new Vector3(0, 20, 0), player).AddComponent<Camera>().orthographicSize = 10;

        string[] kinds = { "board", "nail", "weapon", "jerky", "beans", "soup" };
        for (int i = 0; i < kinds.Length; i++)
        {
            // Field names are built from the kind, for example "jerkyText". The first three kinds
            // fill Icon fields and the last three fill Button fields, for example "boardIcon" and
            // "soupButton".
            Host.Set(inventory, kinds[i] + "Text", Make(kinds[i] + "Text").AddComponent<Text>());
            GameObject icon = Make(kinds[i] + "Icon");
            icon.AddComponent<Animator>();
            icon.AddComponent<UIFlash>();
            Host.Set(inventory, kinds[i] + (i < 3 ? "Icon" : "Button"), icon.transform);
        }
        foreach (string sound in new[] { "board", "nail", "knife", "axe", "crowbar", "shell", "jerky", "beans", "soup" })
        {
            Host.Set(inventory, sound + "Sound", new AudioClip { length = 0.5f });
        }
        Host.Set(stats, "temperatureMeter", Make("TemperatureMeter").AddComponent<Image>());
        Host.Set(stats, "sanityMeter", Make("SanityMeter").AddComponent<Image>());
        Host.Set(stats, "normalTempColor", new Color(1, 1, 1, 1));
        Host.Set(stats, "bonusTempColor", Color.yellow);
        GameObject qte = Make("QTE");
        Host.Set(qte.AddComponent<QTE>(), "meter", Make("QTEMeter", "Untagged", Vector3.zero, qte).AddComponent<Image>());
        // The QTE is deactivated after its meter is added, so it starts hidden. Wulfen gets it by
        // reference, because GameObject.Find can't reach an inactive object.
        qte.SetActive(false);

        string[] row = { "Knife", "Axe", "Crowbar", "Bullet", "Jerky", "Beans", "Soup" };
        // Seven columns at x -3, -5, … -15, each with a board at z 2, a nail at z -2 and one row
        // item between them. For example, i = 3 puts Board, Bullet and Nail at x -9.
        for (int i = 0; i < 7; i++)
        {
            Item("Board", new Vector3(-3 - 2 * i, 0.63f, 2));
            Item("Nail", new Vector3(-3 - 2 * i, 0.63f, -2));
            Item(row[i], new Vector3(-3 - 2 * i, 0.63f, 0));
        }

        Box(Make("CabinSafeZone", "SafeZone", new Vector3(0, 0.63f, -12)), new Vector3(8, 2, 8), true);
        GameObject roof = Make("Roof", "Roof", new Vector3(0, 3, -12));
        Box(roof, new Vector3(8, 0.5f, 8), false);
        Material solid = new Material { name = "Solid" };
        roof.AddComponent<MeshRenderer>().material = solid;
        FadeTransparency fade = roof.AddComponent<FadeTransparency>();
        Host.Set(fade, "solidMaterial", solid);
        Host.Set(fade, "fadeMaterial", new Material { name = "Fade" });
        // Seven repair points at x -9, -6, … 9 along z -6. Each has its own inactive cost panel,
        // an active Broken object and an inactive Repaired object.
        for (int x = -9; x <= 9; x += 3)
        {
            GameObject point = Make("RepairPoint", "Untagged", new Vector3(x, 0.63f, -6));
            Box(point, new Vector3(2, 2, 2), true);
            Repairable repairable = point.AddComponent<Repairable>();
            GameObject panel = Make("CostPanel");
            Make("CostText", "Untagged", Vector3.zero, panel).AddComponent<Text>();
            panel.SetActive(false);
            GameObject repaired = Make("Repaired");
            repaired.SetActive(false);
            Host.Set(repairable, "CostUI", panel);
            Host.Set(repairable, "BrokenObject", Make("Broken"));
            Host.Set(repairable, "RepairedObject", repaired);
            Host.Set(repairable, "flavorText", "A gap in the wall lets the wind in.");
        }

        GameObject wind = Make("Wind", "Untagged", new Vector3(-10, 0, 0), Make("WindCenter", "Untagged", new Vector3(15, 0.63f, 0)));
        Host.Set(wind.AddComponent<DirectionalWind>(), "intensity", 10);
        wind.AddComponent<LineRenderer>().enabled = false;
        Box(Make("Shelter", "SafeZone", new Vector3(12, 0.63f, 0)), new Vector3(2, 2, 2), true);

        GameObject wolf = Make("Wulfen", "Untagged", new Vector3(0, 0.63f, 25));
        wolf.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1), Vector3.up);
        Box(wolf, One, false);
        wolf.AddComponent<NavMeshAgent>().speed = 4;
        wolf.AddComponent<Animator>();
        AudioSource yelp = wolf.AddComponent<AudioSource>();
        yelp.clip = new AudioClip { length = 0.5f };
        WulfenBehavior wulfen = wolf.AddComponent<WulfenBehavior>();
        wulfen.target = player.transform;
        wulfen.wulfEyes = new Material();
        Host.Set(wulfen, "QTE", qte);
        Host.Set(wulfen, "yelp", yelp);
        // The wolf faces -z toward the origin, a yaw of 180 degrees. This child at local z 10
        // therefore lands at world (0, 0.63, 15), in front of the wolf.
        GameObject cone = Make("VisionCone", "Untagged", new Vector3(0, 0, 10), wolf);
        Box(cone, new Vector3(12, 2, 20), true);
        cone.AddComponent<VisionCone>();

        GameObject mapIcon = Make("MapIcon", "Untagged", new Vector3(0, 0, -14));
        mapIcon.AddComponent<MeshRenderer>();
        mapIcon.AddComponent<IconLogic>();

        GameObject puff = Make("Puff");
        puff.AddComponent<DestroyAfterTimer>();
        puff.SetActive(false);
        GameObject icicle = Make("Icicle", "Untagged", new Vector3(6, 3, -9));
        Box(icicle, new Vector3(0.2f, 0.5f, 0.2f), true);
        icicle.AddComponent<Rigidbody>().velocity = new Vector3(0, -2, 0);
        icicle.AddComponent<MeshRenderer>();
        icicle.AddComponent<ParticleOnCollision>().particle = puff;
    }

    static void Item(string kind, Vector3 position)
    {
        // Name and tag are both the kind, for example "Knife". Screen lists the Highlight child by
        // this name while its renderer is enabled.
        GameObject item = Make(kind, kind, position);
        Box(item, One, true);
        GameObject glow = Make("Highlight", "Untagged", Vector3.zero, item);
        glow.AddComponent<MeshRenderer>();
        glow.AddComponent<Highlight>();
    }

    static GameObject Make(string name, string tag = "Untagged", Vector3 position = default, GameObject parent = null)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.parent = parent?.transform;
        g.transform.localPosition = position;
        return g;
    }

    static void Box(GameObject g, Vector3 size, bool trigger)
    {
        Collider box = g.AddComponent<Collider>();
        box.size = size;
        box.isTrigger = trigger;
    }
}
