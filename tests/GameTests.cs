/*
 * Plays the example game end to end under xUnit: each test resets it with Example.Begin, feeds
 * typed input lines through Play and checks both the returned screen text and static state such as
 * Inventory, PlayerStats, CabinState and Time.timeScale. StartLevel replays the intro input that
 * most tests need to reach the playable level. That state lives in statics and scene objects
 * shared by every test, so parallel test runs are turned off for the assembly, and each test
 * starts with Begin or StartLevel before relying on it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes through its typed input, as a player would.
public class GameTests
{
    /// <summary>
    /// Returns only the screen after the last line, or null when given no lines; earlier screens
    /// are dropped, so a test that checks an intermediate step needs a separate call.
    /// </summary>
    static string Play(params string[] lines)
    {
        string screen = null;
        foreach (string line in lines)
        {
            screen = Example.Type(line);
        }
        return screen;
    }

    /// <summary>
    /// Uses the same three Jumps and click as the intro tests below, which show that the third Jump
    /// sets timescale to 1; the trailing "40" lets the fade finish and the level load.
    /// </summary>
    static void StartLevel()
    {
        Example.Begin();
        Play("Jump", "", "Jump", "", "Jump", "click", "40");
    }

    /// <summary>
    /// GameObject.Find gives null for an absent name, as the Axe check below relies on, so a
    /// missing object here ends the test with a null reference rather than an assertion.
    /// </summary>
    static Vector3 Position(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    [Fact]
    public void IntroHoldsTimeUntilTheThirdJump()
    {
        Example.Begin();
        // Two Jumps count two clicks but keep time stopped; the click and "10" below change
        // nothing until the third Jump.
        Assert.Equal("menu whiteout 0 clicks 2 timescale 0", Play("Jump", "", "Jump", ""));
        Assert.Equal("menu whiteout 0 clicks 2 timescale 0", Play("click", "10"));
        Assert.Equal("menu whiteout 0 clicks 3 timescale 1", Play("Jump"));
    }

    [Fact]
    public void ClickFadesTheWhiteoutAndLoadsACleanLevel()
    {
        Example.Begin();
        Play("Jump", "", "Jump", "", "Jump");
        // A nonzero repair level set before the click lets the check after loading prove that the
        // new level resets it to 0.
        CabinState.repairLevel = 7;
        Assert.StartsWith("menu whiteout 0.1 ", Play("click"));
        Assert.StartsWith("t ", Play("40", "10"));
        Assert.Equal(0, CabinState.repairLevel);
        Assert.False(GameManager.win || GameManager.lose);
    }

    [Fact]
    public void StartButtonLoadsTheLevelItNames()
    {
        Example.Begin();
        Play("Jump", "", "Jump", "", "Jump");
        // Pointing the button's private levelToLoad at the menu shows that the click loads
        // whatever scene the field names, here the menu again with its click count back at 0.
        Host.Set(GameObject.Find("StartButton").GetComponent<LoadScene>(), "levelToLoad", "Menu");
        Assert.Equal("menu whiteout 0 clicks 0 timescale 0", Play("click", "40"));
    }

    [Fact]
    public void AxisMovesAndTurnsThePlayerAndTheRoofFadesOverhead()
    {
        StartLevel();
        Renderer roof = GameObject.Find("Roof").GetComponent<Renderer>();
        Assert.DoesNotContain("roof", Play(""));
        Play("51 Horizontal=1");
        // The third argument is a precision in decimal places, so x only has to round to 5.0.
        Assert.Equal(5, Position("Player").x, 1);
        Assert.Equal(1, GameObject.Find("Model").transform.forward.x, 2);
        Assert.DoesNotContain("roof", Play("120 Vertical=-1"));
        // The roof text shows once the player is back under the roof, and its material is swapped
        // for one named Fade.
        Assert.Contains("roof 0 ", Play("50 Horizontal=-1"));
        Material faded = roof.sharedMaterial;
        Assert.Equal("Fade", faded.name);
        Assert.Contains("roof 0 ", Play("5"));
        // Later frames under the roof must keep the same material instance, not build a new one.
        Assert.Same(faded, roof.sharedMaterial);
        Assert.DoesNotContain("roof", Play("100 Vertical=1", "60"));
        Assert.Equal("Solid", roof.sharedMaterial.name);
    }

    [Fact]
    public void JumpPicksUpItemsAndHaltsThePlayer()
    {
        StartLevel();
        Play("Jump", "");
        // "lit" marks the item the player is next to, so one item at a time.
        Assert.Contains("lit Knife", Play("30 Horizontal=-1"));
        string screen = Play("20 Horizontal=-1");
        Assert.Contains("weapon 0 ", screen);
        Assert.Contains("lit Axe |", screen);
        Assert.Contains("weapon 1 ", Play("2 Jump"));
        Assert.Null(GameObject.Find("Axe"));
        Assert.True(GameObject.Find("weaponIcon").GetComponent<Animator>().GetBool("Flash"));
        Assert.True(GameObject.Find("Player").GetComponent<AudioSource>().isPlaying);
        float x = Position("Player").x;
        Play("20 Jump Horizontal=-1");
        // Holding Jump while pressing an axis must leave the player where they were.
        Assert.Equal(x, Position("Player").x);
        Assert.Contains("board 1 ", Play("30 Jump Vertical=1"));
        Assert.Contains("board 1 nail 1 weapon 1 ", Play("60 Jump Vertical=-1", "", "20 Vertical=1"));
        Assert.Contains("weapon 2 jerky 1 beans 1 soup 1", Play("400 Jump Horizontal=-1", ""));
        Assert.Equal(1, Inventory.shellCount);
    }

    [Fact]
    public void FoodWarmsAndCalms()
    {
        StartLevel();
        Inventory.jerkyCount = 1;
        Inventory.beansCount = 1;
        Inventory.soupCount = 1;
        PlayerStats.currentSanity = 50;
        Play("Alpha1", "", "Alpha2", "", "Alpha3", "");
        // Eating all three takes warmth to 160, above the 100 the screen shows as full, and sanity
        // from 50 to 80.
        Assert.Equal(160, PlayerStats.currentTemperature, 0);
        Assert.Equal(80, PlayerStats.currentSanity, 0);
        Assert.Contains("warmth 100% bonus", Play(""));
        Inventory.jerkyCount = 1;
        PlayerStats.currentSanity = 97;
        Play("Alpha1", "");
        // Starting at 97, one jerky must stop at the cap of 100.
        Assert.Equal(100, PlayerStats.currentSanity, 1);
        float warmth = PlayerStats.currentTemperature;
        Assert.Contains("jerky 0 beans 0 soup 0", Play("Alpha1", "", "Alpha2", "", "Alpha3"));
        // With every count at 0, the keys must not change warmth.
        Assert.Equal(warmth, PlayerStats.currentTemperature, 0);
    }

    [Fact]
    public void RepairSpendsABoardAndANailAndTheSeventhWins()
    {
        StartLevel();
        Assert.Contains("cost A gap in the wall lets the wind in.  Required: 1 boards 1 nails", Play("50 Vertical=-1"));
        Inventory.boardCount = 1;
        // A board alone and then a nail alone must not repair anything, as the check below shows.
        Play("Jump", "");
        Inventory.boardCount = 0;
        Inventory.nailCount = 1;
        Play("Jump", "");
        Assert.Equal(0, CabinState.repairLevel);
        Inventory.boardCount = 1;
        Assert.DoesNotContain("cost", Play("Jump", ""));
        Assert.Equal(0, Inventory.boardCount + Inventory.nailCount);
        Assert.Equal(1, CabinState.repairLevel);
        Assert.NotNull(GameObject.Find("Repaired"));
        // Level 6 plus one board and one nail makes the next repair the seventh, which must end
        // the game at the menu.
        CabinState.repairLevel = 6;
        Inventory.boardCount = 1;
        Inventory.nailCount = 1;
        Play("60 Horizontal=1", "Jump");
        Play("2", "20");
        Assert.StartsWith("menu whiteout 0 clicks 1 ", Play("Jump"));
    }

    [Fact]
    public void WindChillsOutsideTheShelterAndColdLoses()
    {
        StartLevel();
        Play("120 Horizontal=1");
        float warmth = PlayerStats.currentTemperature;
        // A walk away from the cabin leaves warmth between 80 and 95, and standing there for "100"
        // must not lower it further.
        Assert.InRange(warmth, 80, 95);
        Play("100");
        Assert.True(PlayerStats.currentTemperature >= warmth);
        Play("30 Horizontal=1", "50");
        Assert.True(PlayerStats.currentTemperature < warmth - 5);
        Assert.StartsWith("menu", Play("600"));
        StartLevel();
        // A fresh level must restore full warmth even after a loss from cold.
        Assert.Contains("warmth 100% ", Play("60"));
    }

    [Fact]
    public void SanityFallsOutsideAndRisesInTheCabin()
    {
        StartLevel();
        Play("50");
        // Fifty frames outside cost about one point of sanity.
        Assert.Equal(99, PlayerStats.currentSanity, 0);
        Play("120 Vertical=-1");
        PlayerStats.currentSanity = 50;
        Play("50");
        Assert.Equal(52, PlayerStats.currentSanity, 1);
        CabinState.repairLevel = 3;
        Play("50");
        // In the cabin, repair level 3 makes sanity rise faster than at level 0: 5 points instead
        // of 2 over the same "50".
        Assert.Equal(57, PlayerStats.currentSanity, 1);
        Play("120 Vertical=1");
        PlayerStats.currentSanity = 0.5f;
        Assert.StartsWith("menu", Play("30"));
        StartLevel();
        Assert.Equal(100, PlayerStats.currentSanity, 0);
    }

    [Fact]
    public void WolfChasesIntoTheQuickTimeEventAndAWeaponEscapes()
    {
        StartLevel();
        Inventory.weaponCount = 1;
        // A weapon is granted first so that the Jump in the quick-time event spends it.
        Assert.Contains("red", Play("70 Vertical=1"));
        Assert.Equal(10, GameObject.Find("Wulfen").GetComponent<UnityEngine.AI.NavMeshAgent>().speed);
        Assert.Contains("qte", Play("60"));
        Assert.Equal(0, Time.timeScale);
        string screen = Play("Jump");
        Assert.DoesNotContain("qte", screen);
        Assert.Contains("yellow", screen);
        Assert.Equal(0, Inventory.weaponCount);
        // Escaping spends the weapon, clears the event and restores the time scale from 0 to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.True(GameObject.Find("Wulfen").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("yellow", Play("", "50"));
    }

    [Fact]
    public void QuickTimeEventWithoutAWeaponLosesAndTheNextWolfWaits()
    {
        StartLevel();
        // Without a weapon, Jump does not end the event, and waiting then loses.
        Play("70 Vertical=1", "60", "Jump");
        Assert.Contains("qte", Play("100"));
        Assert.StartsWith("menu", Play("60"));
        StartLevel();
        // After that loss, a fresh level must not show the wolf as red during its first 100.
        Assert.DoesNotContain("red", Play("100"));
    }

    [Fact]
    public void MapIconShowsOnceTheCameraSeesIt()
    {
        StartLevel();
        Assert.DoesNotContain("map icon", Play("10"));
        Assert.Contains("map icon", Play("50 Vertical=-1"));
        Assert.Contains("map icon", Play("100 Vertical=1"));
    }

    [Fact]
    public void IcicleLeavesAPuffOnTheGround()
    {
        StartLevel();
        Assert.DoesNotContain("puffs", Play("60"));
        Assert.Contains("puffs 1", Play("20"));
        // The puff must go again after the "300" that follows.
        Assert.DoesNotContain("puffs", Play("300"));
    }

    [Fact]
    public void EscapeQuits()
    {
        StartLevel();
        Play("Escape");
        Assert.True(Host.quit);
    }
}
