/*
 * Drives whole missions through text commands (loading scenes, waiting game time, toggling HUD
 * buttons, clicking world points, dragging the camera) and asserts on the HUD text, object counts
 * and stored prefs that come back. Every test loads a mission first, so no test depends on scene
 * state left by another. Several tests replay the shared Route command sequence before adding
 * their own tools. When text output is not enough, tests read components directly through All and
 * Get, and a few build objects themselves to reach a case quickly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of a mission.</summary>
public class MissionTests : GameTest
{
    /// <summary>
    /// World position of a scene object looked up by name; GameObject.Find returns null for an
    /// unknown or inactive name, so a bad name ends the test with a NullReferenceException.
    /// </summary>
    static Vector3 At(string name) => GameObject.Find(name).transform.position;

    [Fact]
    public void StartAndRestartResetEverythingThenShowTheIntro()
    {
        // The intro text is expected 1.1 s after load, and a further 4 s later it is expected to
        // be blank.
        Assert.Contains("HUD/MainGameText: GUIDE THE ZOMBIES TO THE CHURCH!", Run("load Mission_001_graveyard_trouble", "wait 1.1", "show"));
        Assert.Contains("HUD/MainGameText: \n", Run("wait 4", "show"));
        // Changes as much state as possible before the restart: a mine placed, double speed, the
        // camera dragged and zombies spawned. The assertions below then show that each piece was
        // reset.
        Run("toggle BuMine", "click -13 3", "toggle BuFastSpeed", "drag -100", "wait 4", "call MainGameObj RestartGame", "wait 1.1");
        // The show, find and find outputs come back as one string, so a single variable carries
        // all the checks.
        string output = Run("show", "find Zombie(Clone)", "find Mine(Clone)");
        Assert.Contains("HUD/MainGameText: GUIDE THE ZOMBIES TO THE CHURCH!", output);
        Assert.Contains("HUD/PlayerTools/BuMine/number: 3x", output);
        Assert.Contains("HUD/ZombieAliveText: 0", output);
        Assert.Contains("HUD/Time: TIME: 00:00:00", output);
        Assert.Contains("timeScale: 1", output);
        Assert.Contains("Zombie(Clone): 0", output);
        Assert.Contains("Mine(Clone): 0", output);
        Assert.Equal(0f, At("Main Camera").x);
    }

    [Fact]
    public void ZombiesRiseInTheSpawnZoneUpToMaxZombies()
    {
        Run("load Mission_001_graveyard_trouble", "wait 3.02");
        Zombie zombie = All<Zombie>().Single();
        // The first zombie must rise somewhere between x -22 and -18.
        Assert.InRange(zombie.transform.position.x, -22f, -18f);
        // It is still in its rising animation when first seen and has left it about a second
        // later.
        Assert.True(zombie.GetComponent<Animator>().GetBool("rising"));
        Assert.Contains("HUD/ZombieAliveText: 1", Run("wait 1.1", "show"));
        Assert.False(zombie.GetComponent<Animator>().GetBool("rising"));
        // After 25 more seconds spawning is expected to have stopped at its cap: the spawner's
        // counter and the live zombie count both read 10.
        Run("toggle BuFence", "click -24 3", "wait 25");
        Assert.Equal(10, Get<Misc_SpawnZombies>("Spawner").number_of_spawned_zombies);
        Assert.Equal(10, All<Zombie>().Length);
    }

    [Fact]
    public void SavedZombiesWinKeepTheBestScoreAndUnlockTheNextMission()
    {
        Run("load Mission_000_tutorial");
        Run(Route);
        // With the tutorial route and a forcefield pad at x 12, the mission ends in a win within
        // 50 s. The expected score of 9 and time of 4 s are then both stored, and the next
        // mission's unlock flag is set.
        string output = Run("toggle BuForcefieldpad", "click 12 3", "wait 50", "show", "prefs");
        Assert.Contains("PlayerWin/Title: YOU WIN!", output);
        Assert.Contains("PlayerWin/WinScore: SCORE: 9", output);
        Assert.Contains("mission_000_score = 9", output);
        Assert.Contains("mission_000_seconds = 4", output);
        Assert.Contains("mission_001_unlocked = 1", output);
        // The menu button on the win screen leads back to the main menu scene.
        Assert.Contains("MainMenuObj: 1", Run("call Menu LoadLevel", "find MainMenuObj"));
    }

    [Fact]
    public void AllZombiesDeadAndNoneSavedIsGameOver()
    {
        // Right after load no Menu object is found, so the menu command is reported as not found
        // until the game has ended.
        Assert.Contains("not found: Menu", Run("load Mission_002_pit_hell", "call Menu LoadLevel"));
        string output = Run("wait 45", "show");
        Assert.Contains("GameOver/Title: GAME OVER", output);
        // Once the game is over no HUD line appears in the output.
        Assert.DoesNotContain("HUD/", output);
        output = Run("call Menu LoadLevel", "slider SoundVolume 5", "show", "find MainMenuObj");
        // A slider value of 5 is expected to set the ambiance volume to 0.5.
        Assert.Contains("AmbianceSound: volume 0.5", output);
        Assert.Contains("MainMenuObj: 1", output);
    }

    [Fact]
    public void APitKillsTheZombiesThatFallIn()
    {
        // With no tools placed, at least one zombie has died in the pit by 18 s and left gibs.
        string output = Run("load Mission_001_graveyard_trouble", "wait 18", "show");
        Assert.Contains("HUD/ZombieDeadText: 1", output);
        Assert.NotEmpty(All<Zombie_Gib>());
    }

    [Fact]
    public void TheCountedToolbarPlacesOneToolPerArming()
    {
        // A counted button places one fence and then switches itself off.
        Run("load Mission_001_graveyard_trouble", "wait 1.1", "toggle BuFence", "click 20 3");
        string output = Run("wait 0.1", "show", "find Fence(Clone)");
        Assert.Contains("HUD/PlayerTools/BuFence/number: 2x", output);
        Assert.Contains("HUD/PlayerTools/BuFence: off", output);
        Assert.Contains("Fence(Clone): 1 at 20.00", output);
        // A second click without toggling the button again places nothing, so the fence count
        // stays at 1.
        Assert.Contains("Fence(Clone): 1", Run("click 25 3", "wait 0.1", "find Fence(Clone)"));
    }

    [Fact]
    public void SingleToolButtonsPlaceWhereClickedButNotOnGroundOrButtons()
    {
        Run("load Mission_001_graveyard_trouble", "wait 1.1");
        // Each single-tool button places its tool exactly at the clicked point, here at x 20, 22,
        // 24 and 26 on y 3.
        foreach (var (button, tool, x) in new[] { ("Button_mine", "Mine(Clone)", 20), ("Button_fence", "Fence(Clone)", 22), ("Button_jumppad", "Jumppad(Clone)", 24), ("Button_forcefield", "ForceFieldPad(Clone)", 26) })
            Assert.Contains(tool + ": 1 at " + x + ".00,3.00", Run("toggle " + button, "click " + x + " 3", "find " + tool));
        // A click at y -1 (ground) and one at -17,25 (on the HUD buttons) place no second mine.
        Assert.Contains("Mine(Clone): 1", Run("toggle Button_mine", "click 20 -1", "click -17 25", "find Mine(Clone)"));
    }

    [Fact]
    public void AMineKillsZombiesHidesObstaclesDestroysPadsAndMinesAndFreesItsSlot()
    {
        // Mine, jumppad and mine are laid one unit apart in the zombies' path, so one blast
        // reaches the other pieces.
        Run("load Mission_001_graveyard_trouble", "wait 1.1", "toggle BuMine", "click -13.5 3", "toggle BuJumppad", "click -14.5 3", "toggle BuMine", "click -15.5 3");
        string output = Run("wait 6", "show", "find Mine(Clone)", "find Jumppad(Clone)");
        Assert.Contains("HUD/ZombieDeadText: 1", output);
        // Both counts are back at 3, so every destroyed piece returned its slot.
        Assert.Contains("HUD/PlayerTools/BuMine/number: 3x", output);
        Assert.Contains("HUD/PlayerTools/BuJumppad/number: 3x", output);
        Assert.Contains("Mine(Clone): 0", output);
        Assert.Contains("Jumppad(Clone): 0", output);
        // The blast is expected to hide the nearby obstacle's sprite, and a restart to enable its
        // collider again.
        Assert.False(Get<SpriteRenderer>("Inv_fence 1").enabled);
        Run("call MainGameObj RestartGame", "wait 0.1");
        Assert.True(Get<BoxCollider2D>("Inv_fence 1").enabled);
    }

    [Fact]
    public void ZombiesPassAFallingFenceAndTurnAtALandedOne()
    {
        Run("load Mission_001_graveyard_trouble", "wait 3.5");
        Zombie first = All<Zombie>().Single();
        float x = first.transform.position.x;
        // The fence is dropped one unit ahead of the first zombie. InvariantCulture keeps the
        // decimal point a dot whatever the machine's locale.
        Run("toggle BuFence", "click " + (x + 1f).ToString(System.Globalization.CultureInfo.InvariantCulture) + " 2.5", "wait 1.4");
        // While the fence is still falling, the zombie is expected to walk past it by more than
        // two units.
        Assert.True(first.transform.position.x > x + 2f);
        Run("wait 6");
        // Once the fence has landed, every zombie must stay on its near side.
        Assert.All(All<Zombie>(), z => Assert.True(z.transform.position.x < x + 1f));
    }

    [Fact]
    public void AJumpPadLaunchesTheZombiesOverThePit()
    {
        Run("load Mission_001_graveyard_trouble");
        Run(Route);
        Run("wait 13");
        // With the route in place, some zombie must be beyond x 2 within 13 s, which means it was
        // launched over the pit.
        Assert.Contains(All<Zombie>(), z => z.transform.position.x > 2f);
    }

    [Fact]
    public void AForceFieldPadShieldsOneZombieAndTheShieldStopsBullets()
    {
        Run("load Mission_001_graveyard_trouble");
        Run(Route);
        Run("toggle BuForcefieldpad", "click 8 3", "wait 14");
        // Exactly one zombie may carry a shield, and the pad that gave it must be gone.
        Zombie shielded = All<Zombie>().Single(z => z.EnabledShield);
        Assert.True(shielded.forcefield.activeSelf);
        Assert.Empty(All<Tool_ForceFieldPad>());
        // A bullet cloned from the gun's prefab starts 4 units right of the shielded zombie and
        // flies left at 80 units per second.
        GameObject bullet = Object.Instantiate(Get<Gat_gun>("Gatling_gun").Bullet, shielded.transform.position + new Vector3(4f, 0f, 0f), Quaternion.identity);
        bullet.SetActive(true);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(-80f, 0f);
        Run("wait 0.2");
        // After 0.2 s the bullet object still exists but is no longer listed among live bullets,
        // and the shielded zombie is still alive.
        Assert.True(bullet.GetComponent<Gat_Bullet>() != null && !All<Gat_Bullet>().Contains(bullet.GetComponent<Gat_Bullet>()));
        Assert.Contains(shielded, All<Zombie>());
    }

    [Fact]
    public void TheGunRisesFiresAndKillsThenAZombieBreaksIt()
    {
        Run("load Mission_001_graveyard_trouble");
        Run(Route);
        Run("toggle BuFence", "click 27.5 3");
        // Polls at most 80 times 0.5 s (40 s of game time) for the gun to finish rising.
        for (int i = 0; i < 80 && !Get<Animator>("Gatling_gun").GetBool("rising_anim_done"); i++) Run("wait 0.5");
        Run("wait 1");
        Assert.NotEmpty(All<Gat_ShellCasing>());
        // Gibs lying past x 16 show that the gun killed zombies near its own position.
        Assert.Contains(All<Zombie_Gib>(), g => g.transform.position.x > 16f);
        Assert.True(Get<SpriteRenderer>("Gatling_gun").enabled);
        Run("toggle BuForcefieldpad", "click 12 3");
        // Polls at most 20 s for the gun's sprite to disappear once a forcefield pad is placed.
        // The first gun gib then marks the gun as broken.
        for (int i = 0; i < 40 && Get<SpriteRenderer>("Gatling_gun").enabled; i++) Run("wait 0.5");
        Assert.False(Get<SpriteRenderer>("Gatling_gun").enabled);
        Assert.Contains("Gat_gib_1(Clone): 1", Run("find Gat_gib_1(Clone)"));
        // A restart must re-enable the gun's collider and clear its rising flag.
        Run("call MainGameObj RestartGame", "wait 0.1");
        Assert.True(Get<BoxCollider2D>("Gatling_gun").enabled);
        Assert.False(Get<Animator>("Gatling_gun").GetBool("rising_anim_done"));
    }

    [Fact]
    public void AZombieThatReachesAHumanThrowsItsGibs()
    {
        Run("load Mission_001_graveyard_trouble");
        Run(Route);
        Run("wait 16");
        // Human gibs are expected only in whole sets of 11, and at least one set.
        Assert.True(All<Human_Gib>().Length % 11 == 0 && All<Human_Gib>().Length > 0);
    }

    [Fact]
    public void TheRemoveToolTakesATrapAwayAndGivesItsUseBack()
    {
        Run("load Mission_001_graveyard_trouble", "wait 1.1", "toggle BuJumppad", "click 20 3", "wait 2");
        // Clicking just above ground at the jumppad's x with the remove tool deletes the pad. Its
        // slot goes back to 3, and the remove button switches itself off.
        string output = Run("toggle BuSnipe", "click 20 0.2", "wait 0.1", "show", "find Jumppad(Clone)");
        Assert.Contains("Jumppad(Clone): 0", output);
        Assert.Contains("HUD/PlayerTools/BuJumppad/number: 3x", output);
        Assert.Contains("HUD/PlayerTools/BuSnipe: off", output);
    }

    [Fact]
    public void TheKillToolArmsOffTheSingleToolButtonsAndKillsAClickedZombie()
    {
        Run("load Mission_001_graveyard_trouble", "wait 4", "toggle Button_jumppad");
        // The click at -20,25 arms the kill tool. That turns its button black and switches off the
        // armed jumppad button.
        string output = Run("click -20 25", "show");
        Assert.Contains("HUD/Kill_all: color 0,0,0", output);
        Assert.Contains("HUD/PlayerTools/Button_jumppad: off", output);
        Vector3 zombie = All<Zombie>().Single().transform.position;
        // Clicking at the only zombie's current position kills it. Formatting with
        // InvariantCulture keeps the coordinates parseable.
        output = Run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "click {0} {1}", zombie.x, zombie.y), "show");
        Assert.Contains("HUD/ZombieDeadText: 1", output);
        Assert.Empty(All<Zombie>());
    }

    [Fact]
    public void SpeedControlsChangeTheGameSpeedUntilARestart()
    {
        Assert.Contains("timeScale: 2", Run("load Mission_001_graveyard_trouble", "wait 1.1", "toggle BuFastSpeed", "wait 0.1", "show"));
        Assert.Contains("timeScale: 0.5", Run("toggle BuSlowSpeed", "wait 0.1", "show"));
        // Fast speed gives a timeScale of 2 and slow speed 0.5, and a restart brings it back to 1.
        Assert.Contains("timeScale: 1", Run("call MainGameObj RestartGame", "wait 0.1", "show"));
    }

    [Fact]
    public void PauseStopsZombiesSpawningAndTheTimerAndContinueGoesOn()
    {
        Run("load Mission_001_graveyard_trouble", "wait 6", "call MainGameObj PauseGame", "wait 0.1");
        // Zombie positions and the whole HUD text are recorded at the moment of pausing. After 3 s
        // of waiting, both must be unchanged.
        float[] x = All<Zombie>().Select(z => z.transform.position.x).ToArray();
        string paused = Run("show");
        Run("wait 3");
        Assert.Equal(x, All<Zombie>().Select(z => z.transform.position.x));
        Assert.Equal(paused, Run("show"));
        // The click at -17,25 hits the pause button and switches its sprite to the on state.
        Run("click -17 25");
        Assert.Equal("button_pause_on", Get<SpriteRenderer>("Pause").sprite.name);
        // The click at -14,25 is expected to continue the game. The HUD then changes again, and 3
        // zombies are alive at that point.
        Run("click -14 25", "wait 2");
        Assert.NotEqual(paused, Run("show"));
        Assert.Equal(3, All<Zombie>().Length);
        Run("click -17 25");
        Assert.Equal("button_pause_off", Get<SpriteRenderer>("Pause").sprite.name);
    }

    [Fact]
    public void TutorialHintsFollowTheProgress()
    {
        // Each hint is expected only after the step before it: a fence and a mine lead to the mine
        // hint, then the jumppad hint, then the speed hint. Mission 001 shows none of them.
        Assert.Contains("Place a fence to the left so the Zombies don't die in the pit!", Run("load Mission_000_tutorial", "wait 6", "show"));
        Assert.Contains("Good! Note that you can remove missplaced mines", Run("toggle BuFence", "click -26 3", "toggle BuMine", "click -13 3", "wait 4", "show"));
        Assert.Contains("Now place a jumppad close to the pit", Run("wait 6", "show"));
        Assert.Contains("You can always change the speed of the game", Run("toggle BuJumppad", "click -4 3", "wait 3", "show"));
        Assert.DoesNotContain("Place a fence", Run("load Mission_001_graveyard_trouble", "wait 6", "show"));
    }

    [Fact]
    public void TheTimerShowsThePlayedTime()
    {
        // 3.1 s after load the timer reads 00:00:02, not 3.
        Assert.Contains("HUD/Time: TIME: 00:00:02", Run("load Mission_001_graveyard_trouble", "wait 3.1", "show"));
    }

    [Fact]
    public void CameraDragScrollsWithinTheMapAndGoesBackOnRestart()
    {
        Run("load Mission_001_graveyard_trouble", "wait 1.1", "drag -100");
        // A drag of -100 is expected to move the camera to x 10. A drag of -1000 stops it at 40,
        // the map's edge, and values are compared to three decimals.
        Assert.Equal(10f, At("Main Camera").x, 3);
        Run("drag -1000");
        Assert.Equal(40f, At("Main Camera").x, 3);
        Run("call MainGameObj RestartGame", "wait 0.1");
        Assert.Equal(0f, At("Main Camera").x);
    }

    [Fact]
    public void APlacedBarrelTakesOneOfFiveLooksTurnsZombiesHidesInABlastAndGoesOnRestart()
    {
        Run("load Mission_001_graveyard_trouble", "wait 1.1", "toggle BuBarrel", "click -25 3");
        SpriteRenderer barrel = Get<SpriteRenderer>("Barrel(Clone)");
        // A placed barrel shows one of five sprites.
        Assert.Contains(barrel.sprite.name, new[] { "barrel_1", "barrel_2", "barrel_3", "barrel_front", "barrel_darker" });
        // A barrel at x -25 keeps every zombie alive for 18 s.
        Assert.Contains("HUD/ZombieDeadText: 0", Run("wait 18", "show"));
        Run("toggle BuMine", "click -24 3", "wait 10");
        // A mine laid next to the barrel hides the barrel when it explodes.
        Assert.False(barrel.enabled);
        // A restart removes placed barrels and refills the barrel count to 3.
        string output = Run("call MainGameObj RestartGame", "wait 1.1", "find Barrel(Clone)", "show");
        Assert.Contains("Barrel(Clone): 0", output);
        Assert.Contains("HUD/PlayerTools/BuBarrel/number: 3x", output);
    }

    [Fact]
    public void TheAdIsShown()
    {
        // The ad call's whole output must be exactly this one line.
        Assert.Equal("Advertisement shown\n", Run("load Mission_001_graveyard_trouble", "call Ad ShowLoadedAd"));
    }
}
