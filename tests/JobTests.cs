/*
 * Drives the game through Shell, which takes text commands such as move, wait, look, press and
 * click and returns screen text. Each test checks what the screen shows and reads the Hero
 * component, found by its tag. Most tests begin with Started so the startup message is out of the
 * way; a few build a Shell directly to check that message, the fog or the trail before Return.
 * Supplies, gold and fog carry from one command to the next within a test, and each new Shell
 * starts a fresh game.
 */
using UnityEngine;
using Xunit;

// The engine stand-in holds one loaded scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job, driven through the start's command handling.</summary>
public class JobTests {
    /// <summary>
    /// Looks the hero up by tag on every call instead of keeping a reference, so it always reads
    /// the hero in the currently loaded scene.
    /// </summary>
    internal static Hero TheHero() { return GameObject.FindGameObjectWithTag("Hero").GetComponent<Hero>(); }

    /// <summary>
    /// Dismisses the startup message, which otherwise holds the hero in place, so the returned
    /// shell moves at once.
    /// </summary>
    internal static Shell Started() {
        Shell shell = new Shell();
        shell.Run("press Return");
        return shell;
    }

    /// <summary>
    /// Each round is 10 steps right and 10 left, so 13 rounds try 260 steps. At 0.04 supplies a
    /// step, the 10 starting supplies last 250. Ten steps of 0.25 go only as far as x 2.5. All
    /// output is returned, so the game-over line is found wherever it appeared.
    /// </summary>
    static string Starve(Shell shell) {
        string screen = string.Empty;
        for (int i = 0; i < 13; i++) { screen += shell.Run("move 1 0 10") + shell.Run("move -1 0 10"); }
        return screen;
    }

    [Fact]
    public void StartupMessageHoldsTheHeroUntilReturn() {
        Shell shell = new Shell();
        Assert.Contains("[Story] Welcome, traveller.", shell.Screen());
        // Before Return, a four-step move leaves x at 0; after it, the same move reaches 1 (four
        // steps of 0.25).
        shell.Run("move 1 0 4");
        Assert.Equal(0, TheHero().transform.position.x);
        shell.Run("press Return");
        Assert.DoesNotContain("[Story]", shell.Run("look"));
        shell.Run("move 1 0 4");
        Assert.Equal(1, TheHero().transform.position.x);
    }

    [Fact]
    public void WalkingMovesFacesFollowsAndCostsSupplies() {
        Shell shell = Started();
        // Four steps right from the origin end at x 1, so each step is 0.25. The camera keeps the
        // hero's x and y at z -10.
        string look = shell.Run("move 1 0 4") + shell.Run("look");
        Assert.Contains("Hero at (1, 0, 0), turned 0°, animator Direction=0", look);
        Assert.Contains("Main Camera at (1, 0, -10)", look);
        Assert.Equal(10 - 4 * 0.04f, TheHero().supplies, 4);
        // Waiting costs nothing; only steps spend supplies.
        shell.Run("wait 5");
        Assert.Equal(10 - 4 * 0.04f, TheHero().supplies, 4);
        // Facing codes are right 0, up 1, left 2 and down 3. The up step and the down step bring y
        // back to 0.
        Assert.Contains("Direction=1", shell.Run("move 0 1 1") + shell.Run("look"));
        Assert.Contains("Direction=3", shell.Run("move 0 -1 1") + shell.Run("look"));
        // Seven steps left reach x -0.75; the eighth would stand on the transparent strip.
        Assert.Contains("Hero at (-0.75, 0, 0), turned 0°, animator Direction=2", shell.Run("move -1 0 8") + shell.Run("look"));
        // Steps asked for total 4 + 1 + 1 + 8, but the blocked eighth left step was undone, so 13
        // are charged.
        Assert.Equal(10 - 13 * 0.04f, TheHero().supplies, 4);
        // The map ends at y 20.125, so the step to 20.25 finds nothing under it and is undone.
        Assert.Contains("Hero at (-0.75, 20, 0)", shell.Run("move 0 1 84") + shell.Run("look"));
    }

    [Fact]
    public void RunningOutOfSuppliesEndsTheGameUntilR() {
        Shell shell = Started();
        Assert.Contains("[Game Over] Out of supplies", Starve(shell));
        // The dead hero keeps its last facing, left (2), and the animator adds Die.
        Assert.Contains("Direction=2 Die", shell.Run("look"));
        float x = TheHero().transform.position.x;
        // While the hero is dead, moves are ignored.
        shell.Run("move 1 0 5");
        Assert.Equal(x, TheHero().transform.position.x);
        // R restarts the game: the startup message is back and supplies are full.
        string screen = shell.Run("press R");
        Assert.Contains("[Story] Welcome, traveller.", screen);
        Assert.Contains("[Supplies] Supplies: 10/10", screen);
    }

    [Fact]
    public void SiteStoriesRunTheirPagesAndEvents() {
        Shell shell = Started();
        // Sixteen steps of 0.25 reach x 4, the Old Shrine. Arriving names the location, and Return
        // opens its first page, which also pays 3 gold.
        Assert.Contains("[Location] Location: Old Shrine", shell.Run("move 1 0 16"));
        string page = shell.Run("press Return");
        Assert.Contains("[Story] Coins glint", page);
        Assert.Contains("[Gold] Gold: 3", page);
        Assert.Contains("[Text] Approach the shrine", page);
        Assert.Contains("[Text] Market", page);
        Assert.Contains("[Text] Buy the charm", shell.Run("click Market"));
        shell.Run("click OK");
        Assert.DoesNotContain("[Story]", shell.Run("look"));
        // One more step reaching 4.25 shows that closing the page with OK frees the hero to walk.
        shell.Run("move 1 0 1");
        Assert.Equal(4.25f, TheHero().transform.position.x);
        // After the first visit, Return at the shrine opens a later page instead of the first one.
        Assert.Contains("[Story] The shrine is quiet now.", shell.Run("press Return"));
        // Before the charm is bought, Approach offers rest but not the ritual.
        page = shell.Run("click Approach the shrine");
        Assert.DoesNotContain("Perform the fox ritual", page);
        Assert.Contains("[Text] Rest by the shrine", page);
        shell.Run("click Market");
        // The charm costs 2, taking gold from 3 to 1; after that, the market no longer offers it.
        Assert.Contains("[Gold] Gold: 1", shell.Run("click Buy the charm"));
        shell.Run("click Approach the shrine");
        Assert.DoesNotContain("Buy the charm", shell.Run("click Market"));
        shell.Run("click OK");
        shell.Run("press Return");
        // After the purchase, reopening the page offers the ritual.
        Assert.Contains("[Text] Perform the fox ritual", shell.Run("click Approach the shrine"));
        // The ritual makes the hero a Fox, which swaps the rest choice for the fox den; the den
        // refills supplies to 10.
        Assert.Contains("[Race] Race: Fox", shell.Run("click Perform the fox ritual"));
        page = shell.Run("click Approach the shrine");
        Assert.Contains("[Text] Enter the fox den", page);
        Assert.DoesNotContain("Rest by the shrine", page);
        Assert.Contains("[Supplies] Supplies: 10/10", shell.Run("click Enter the fox den"));
        shell.Run("click OK");
        // After the den, Return at the shrine opens no page.
        shell.Run("press Return");
        Assert.DoesNotContain("[Story]", shell.Run("look"));
    }

    [Fact]
    public void SettlementsShowTheirPanelAndSellUpgrades() {
        Shell shell = Started();
        // The shrine's first page is cleared first, so the walk north starts at x 4 with 3 gold.
        shell.Run("move 1 0 16");
        shell.Run("press Return");
        shell.Run("click Market");
        shell.Run("click OK");
        // Sixteen steps north from the shrine reach Riverside, which shows both the settlement
        // panel and the location.
        string screen = shell.Run("move 0 1 16");
        Assert.Contains("[Settlement Name] Riverside", screen);
        Assert.Contains("[Settlement Supplies] Supplies: 12", screen);
        Assert.Contains("[Comfort] Comfort: 3", screen);
        Assert.Contains("[Tech] Tech: 1", screen);
        Assert.Contains("[Location] Location: Riverside", screen);
        // Return at the settlement refills the supplies spent on the walk.
        Assert.Contains("[Supplies] Supplies: 10/10", shell.Run("press Return"));
        Assert.Contains("[Comfort] Comfort: 4", shell.Run("click Upgrade comfort"));
        Assert.Contains("[Supplies] Supplies: 10/12", shell.Run("click Bigger pack"));
        // A second Bigger pack leaves the maximum at 12, and gold ends at 1.
        shell.Run("click Bigger pack");
        Assert.Equal(12, TheHero().supplies_max);
        Assert.Equal(1, TheHero().gold);
        // Eight steps south leave the settlement, and its panel is hidden.
        shell.Run("move 0 -1 8");
        Assert.DoesNotContain("[Settlement Name]", shell.Run("look"));
    }

    [Fact]
    public void FogIsLaidOutTurnsAndClearsUnderTheHero() {
        Shell shell = new Shell();
        Transform fog = GameObject.Find("Fog").transform;
        // Six fog pieces form a grid at x -5, 0 and 5 and y -10 and -5, at z -9. After ten
        // seconds, each one is turned 10°.
        Assert.Equal(6, fog.childCount);
        string look = shell.Run("wait 10") + shell.Run("look");
        foreach (string piece in new[] { "(-5, -10", "(-5, -5", "(0, -10", "(0, -5", "(5, -10", "(5, -5" }) {
            Assert.Contains("Fog Piece(Clone) at " + piece + ", -9), turned 10°", look);
        }
        shell.Run("press Return");
        // Sixteen steps east and nine south put the hero at (4, -2.25). The piece at (5, -5) is
        // removed there, which leaves five, and the shrine still shows.
        shell.Run("move 1 0 16");
        shell.Run("move 0 -1 9");
        Assert.Equal(5, fog.childCount);
        look = shell.Run("look");
        Assert.DoesNotContain("Fog Piece(Clone) at (5, -5", look);
        Assert.Contains("Old Shrine at", look);
    }

    [Fact]
    public void FadingTrailIsGoneOnceItsTimeHasPassed() {
        Shell shell = new Shell();
        // The trail starts below the hero at (0, -1, 0) and is gone after 11 seconds of waiting.
        Assert.Contains("Trail at (0, -1, 0)", shell.Run("look"));
        shell.Run("wait 11");
        Assert.DoesNotContain("Trail at", shell.Run("look"));
    }

    [Fact]
    public void CompanionsReactToPartyEvents() {
        Shell shell = Started();
        // Alpha0 opens the companion scene. Each click applies the comma-separated tags it names
        // to both Ayla and Bram.
        Assert.Contains("[Ayla Morale] Morale: 0", shell.Run("press Alpha0"));
        string screen = shell.Run("click gift");
        // One gift raises Ayla's morale to 1 but drops Bram's to -3.
        Assert.Contains("[Ayla Morale] Morale: 1", screen);
        Assert.Contains("[Ayla Affection] Affection: 4", screen);
        Assert.Contains("[Ayla Mood] Mood: 2", screen);
        Assert.Contains("[Ayla Comment] I'm bored. Let's go adventuring.", screen);
        Assert.Contains("[Bram Morale] Morale: -3", screen);
        Assert.Contains("[Bram Affection] Affection: -4", screen);
        screen = shell.Run("click gift, joke");
        Assert.Contains("[Ayla Excitement] Excitement: 7", screen);
        Assert.Contains("[Ayla Mood] Mood: 6", screen);
        Assert.Contains("[Ayla Comment] That's enough excitement for now.", screen);
        Assert.Contains("[Bram Morale] Morale: 1", screen);
        Assert.Contains("[Bram Excitement] Excitement: 6", screen);
        // The storm changes excitement and mood, and no morale text appears in its output.
        screen = shell.Run("click storm");
        Assert.Contains("[Ayla Excitement] Excitement: 5", screen);
        Assert.Contains("[Ayla Mood] Mood: 4", screen);
        Assert.Contains("[Bram Excitement] Excitement: 4", screen);
        Assert.DoesNotContain("Morale", screen);
    }

    [Fact]
    public void ADeadHeroCanStillOpenTheCompanionScene() {
        Shell shell = Started();
        Starve(shell);
        // The companion scene still opens after the hero has starved to game over.
        Assert.Contains("[Ayla Morale] Morale: 0", shell.Run("press Alpha0"));
    }
}
