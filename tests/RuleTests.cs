/*
 * Checks the individual rules and edge cases behind mission play: menu loading for locked and
 * unknown missions, reporting of bad script commands, best-score bookkeeping, unlocking, mine
 * persistence, gun targeting and bullet reset, empty tool buttons and double kills. Several tests
 * write component fields or PlayerPrefs directly to force a branch, then wait briefly so the game
 * reacts on its next updates. Theories run one flow with different inputs and expected results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ALockedMissionDoesNothingAndAnUnknownNameLoadsTheMainMenu()
    {
        // No mission is loaded, so the main menu is showing. Mission 001 is still locked, so its
        // button leaves the menu in place.
        Run("wait 0.1", "call Mission_001_graveyard_trouble LoadLevel");
        Assert.Contains("MainMenuObj: 1", Run("find MainMenuObj"));
        GameObject button = GameObject.Find("Mission_002_pit_hell");
        button.GetComponent<MainMenu_LoadLevel>().Leveltoload = "Mission_999";
        Run("call Mission_002_pit_hell LoadLevel");
        // An unknown level name reloads the main menu: the button found afterwards is a new
        // object, and the menu exists again.
        Assert.NotSame(button, GameObject.Find("Mission_002_pit_hell"));
        Assert.Contains("MainMenuObj: 1", Run("find MainMenuObj"));
    }

    [Fact]
    public void MistypedCommandsAreReportedAndTheNextLineRuns()
    {
        // Each bad command adds one line to the output and the next command still runs. The
        // trailing find shows the run got to the end.
        string output = Run("toggle Nothing", "slider Nothing 3", "wait x", "click 1", "load Nothing", "find MainMenuObj");
        Assert.Equal("not found: Nothing\nnot found: Nothing\nnumbers missing or wrong: wait x\nnumbers missing or wrong: click 1\nno scene Nothing\nMainMenuObj: 1 at 0.00,0.00\n", output);
    }

    /// <summary>
    /// Forces a win by setting ten saved zombies and the given score directly. The caller's next
    /// wait lets the game notice it.
    /// </summary>
    static void Win(int score)
    {
        var scores = GameObject.Find("Score").GetComponent<Misc_Score>();
        scores.number_of_saved_zombies = 10;
        scores.score = score;
    }

    /// <summary>
    /// Rows pit a played time of about 5 s against a stored best of 5. A higher score (6) replaces
    /// score and time. An equal score with a stored 1:01 is slower, so it is replaced. An equal
    /// score with a stored 0:02 is faster, so it is kept. A lower score (4) keeps everything. A
    /// stored time of 0:00 is expected to be overwritten.
    /// </summary>
    [Theory]
    [InlineData(6, 0f, 1f, 6, false)]
    [InlineData(5, 1f, 1f, 5, false)]
    [InlineData(5, 0f, 2f, 5, true)]
    [InlineData(4, 0f, 1f, 5, true)]
    [InlineData(5, 0f, 0f, 5, false)]
    public void TheBestScoreAndItsTimeAreKept(int score, float storedMinute, float storedSeconds, int keptScore, bool storedTimeKept)
    {
        // Waiting 5.1 s gives the played time that each stored time is compared with.
        Run("load Mission_001_graveyard_trouble", "wait 5.1");
        PlayerPrefs.SetInt("mission_001_score", 5);
        PlayerPrefs.SetFloat("mission_001_hour", 0f);
        PlayerPrefs.SetFloat("mission_001_minute", storedMinute);
        PlayerPrefs.SetFloat("mission_001_seconds", storedSeconds);
        Win(score);
        Run("wait 0.1");
        Assert.Equal(keptScore, PlayerPrefs.GetInt("mission_001_score"));
        Assert.Equal(storedTimeKept ? storedMinute : 0f, PlayerPrefs.GetFloat("mission_001_minute"));
        Assert.Equal(storedTimeKept, PlayerPrefs.GetFloat("mission_001_seconds") == storedSeconds);
    }

    [Theory]
    [InlineData("Mission_000_tutorial", "mission_001_unlocked = 1")]
    [InlineData("Mission_001_graveyard_trouble", "mission_002_unlocked = 1")]
    [InlineData("Mission_002_pit_hell", "")]
    public void AWinUnlocksTheNextMission(string mission, string unlocked)
    {
        Run("load " + mission, "wait 1.1");
        // A score of 1 is enough for a win to count.
        Win(1);
        string prefs = Run("wait 0.1", "prefs");
        // Only unlock lines are joined, and any mission_000 line is dropped. The expected string
        // names just the next mission, and it is empty for the last one.
        Assert.Equal(unlocked, string.Join("", prefs.Split('\n').Where(l => l.EndsWith("_unlocked = 1") && !l.StartsWith("mission_000"))));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OnlyAPersistentMineOutlastsItsBlast(bool persistent)
    {
        // The mine lies in the first zombie's path, so it fires within the 5 s wait.
        Run("load Mission_001_graveyard_trouble", "wait 1.1", "toggle BuMine", "click -13.5 3");
        Tool_Mine mine = All<Tool_Mine>().Single();
        mine.persistent = persistent;
        string output = Run("wait 5", "show");
        Assert.Equal(persistent, All<Tool_Mine>().Contains(mine));
        Assert.False(mine.explosion.GetComponent<Animator>().GetBool("Exploding"));
        // The blast animation is over either way. Only the persistent mine remains and keeps its
        // slot used, reading 2x instead of 3x.
        Assert.Contains("HUD/PlayerTools/BuMine/number: " + (persistent ? 2 : 3) + "x", output);
    }

    [Fact]
    public void TheGunForgetsAZombieThatLeftItsRangeAndTheBulletsThatARestartEnds()
    {
        Run("load Mission_001_graveyard_trouble", "wait 3.1");
        Zombie zombie = All<Zombie>().Single();
        Gat_RangeArea range = Get<Gat_RangeArea>("RangeArea");
        // Moving the zombie to x 22 puts it inside the gun's range, and moving it back to -20 must
        // make the range forget it.
        zombie.transform.position = new Vector3(22f, 1f, 0f);
        Run("wait 0.1");
        Assert.True(range.TargetInRange());
        zombie.transform.position = new Vector3(-20f, 1f, 0f);
        Run("wait 0.1");
        Assert.False(range.TargetInRange());
        Gat_gun gun = Get<Gat_gun>("Gatling_gun");
        // A bullet is spawned by hand and the gun's counter raised to match. The restart must
        // bring the counter back to 0.
        Object.Instantiate(gun.Bullet, gun.Bullet.transform.position, Quaternion.identity).SetActive(true);
        gun.bullets_alive++;
        Run("call MainGameObj RestartGame", "wait 0.1");
        Assert.Equal(0, gun.bullets_alive);
    }

    [Fact]
    public void AnEmptyToolButtonIsRedAndPlacesNothingUntilARestart()
    {
        Run("load Mission_001_graveyard_trouble", "wait 1.1");
        // Four fence placements against a count of three: the fourth click places nothing.
        foreach (int x in new[] { 20, 22, 24, 26 }) Run("toggle BuFence", "click " + x + " 3");
        string output = Run("show");
        Assert.Contains("HUD/PlayerTools/BuFence/number: 0x", output);
        // The empty button turns red. After a restart the count is 3 again and no colour line is
        // shown.
        Assert.Contains("HUD/PlayerTools/BuFence: color 1,0,0", output);
        Assert.Equal(3, All<Tool_fence>().Length);
        Assert.Contains("HUD/PlayerTools/BuFence/number: 3x", Run("call MainGameObj RestartGame", "wait 0.1", "show"));
        Assert.DoesNotContain("BuFence: color", Run("show"));
    }

    [Fact]
    public void AZombieKilledTwiceInOneFrameIsCountedOnce()
    {
        Run("load Mission_001_graveyard_trouble", "wait 3.1");
        Zombie zombie = All<Zombie>().Single();
        // Two kill calls in the same frame must count one death and leave one set of 3 zombie
        // gibs.
        zombie.kill_zombie(zombie.gameObject, 0f, 700f, 800f);
        zombie.kill_zombie(zombie.gameObject, 0f, 700f, 800f);
        string output = Run("wait 0.02", "show");
        Assert.Contains("HUD/ZombieDeadText: 1", output);
        Assert.Equal(3, All<Zombie_Gib>().Length);
    }
}
