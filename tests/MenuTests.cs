/*
 * These tests check the main menu and its settings through the example's text commands. Each test
 * seeds PlayerPrefs, passes command strings to Run, and checks either the printed output or
 * components looked up by name. The GameTest base starts every test afresh with a fixed random
 * seed and fails the test if a script writes to the error stream, which is where the player loop
 * prints exceptions.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of the main menu.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartAppliesSavedVolumesKeepsMission000UnlockedAndHidesUnlockMaps()
    {
        PlayerPrefs.SetInt("game_volume", 7);
        PlayerPrefs.SetInt("game_music_volume", 3);
        // The test expects find to report UnlockMaps as 0, which the test name reads as hidden.
        string output = Run("load main_menu", "find UnlockMaps", "prefs");
        // Saved volumes are integers that are expected to be applied as tenths: game_volume 7
        // gives 0.7 on both sound sources, and game_music_volume 3 gives 0.3 on the music emitter.
        Assert.Equal(0.7f, Get<AudioSource>("Audio Source").volume, 3);
        Assert.Equal(0.7f, Get<AudioSource>("AmbianceSound").volume, 3);
        Assert.Equal(0.3f, Get<AudioSource>("MusicEmitter").volume, 3);
        Assert.Contains("UnlockMaps: 0", output);
        Assert.Contains("mission_000_unlocked = 1", output);
    }

    [Fact]
    public void MenuSwitchesClearPrefsAndUnlockMissions()
    {
        PlayerPrefs.SetInt("mission_000_score", 9);
        // The scene is loaded directly, not by a command, so that the three switches are already
        // set when the single 0.02 s frame of "wait 0.02" runs.
        SceneManager.LoadScene("main_menu");
        var menu = Get<MainMenu_MainObj>("MainMenuObj");
        menu.clear_prefs = menu.unlock_map_2 = menu.unlock_map_3 = true;
        string output = Run("wait 0.02", "prefs");
        Assert.DoesNotContain("mission_000_score = 9", output);
        Assert.Contains("mission_001_unlocked = 1", output);
        Assert.Contains("mission_002_unlocked = 1", output);
    }

    [Fact]
    public void AnUnlockedMissionLoadsFromTheFirstCommand()
    {
        // After the tutorial loads and one fence is placed at -26, 3, the fence button's count is
        // expected to read 2x.
        Assert.Contains("HUD/PlayerTools/BuFence/number: 2x", Run("call Mission_000_tutorial LoadLevel", "toggle BuFence", "wait 6", "click -26 3", "show"));
    }

    [Fact]
    public void VolumeSlidersAreSavedAppliedAndRestored()
    {
        // Slider values 7 and 4 are expected as volumes 0.7 and 0.4. The sliders get the same
        // values back when the menu is reloaded, and the sound value carries over into a mission.
        string output = Run("slider SoundVolume 7", "slider MusicVolume 4", "show");
        Assert.Contains("AmbianceSound: volume 0.7", output);
        Assert.Contains("MusicEmitter: volume 0.4", output);
        Run("load main_menu");
        Assert.Equal(7f, Get<Slider>("SoundVolume").value);
        Assert.Equal(4f, Get<Slider>("MusicVolume").value);
        Assert.Contains("Audio Source: volume 0.7", Run("load Mission_001_graveyard_trouble", "show"));
    }

    [Fact]
    public void ResetScoresLocksAllButTheFirstMissionAndUnlockMapsOpensThem()
    {
        PlayerPrefs.SetInt("mission_001_score", 5);
        PlayerPrefs.SetInt("mission_001_unlocked", 1);
        // For mission 001, resetScores is expected to set the score and seconds to -1 and lock the
        // mission again, while mission 000 stays unlocked.
        string output = Run("call ResetScores resetScores", "prefs");
        Assert.Contains("mission_001_score = -1", output);
        Assert.Contains("mission_001_unlocked = 0", output);
        Assert.Contains("mission_001_seconds = -1", output);
        Assert.Contains("mission_000_unlocked = 1", output);
        Assert.Contains("mission_002_unlocked = 1", Run("call ResetScores unlock_maps", "prefs"));
    }

    [Fact]
    public void BestScoresTimesAndButtonColours()
    {
        // Mission 000 (score 8, one minute and 47 seconds) is expected in green with time
        // 00:01:47. Mission 001 (score -1, unlocked) is expected in yellow with its score shown as
        // 0. Mission 002 (score 4, never marked unlocked) is expected in red.
        PlayerPrefs.SetInt("mission_000_score", 8);
        PlayerPrefs.SetFloat("mission_000_minute", 1f);
        PlayerPrefs.SetFloat("mission_000_seconds", 47f);
        PlayerPrefs.SetInt("mission_001_score", -1);
        PlayerPrefs.SetInt("mission_001_unlocked", 1);
        PlayerPrefs.SetInt("mission_002_score", 4);
        string output = Run("load main_menu", "show");
        Assert.Contains("Mission_000_tutorial: color 0,1,0", output);
        Assert.Contains("Mission_000_tutorial/BestScore: Best Score: 8", output);
        Assert.Contains("Mission_000_tutorial/BestTime: Best Time: 00:01:47", output);
        Assert.Contains("Mission_001_graveyard_trouble: color 1,0.92,0.016", output);
        Assert.Contains("Mission_001_graveyard_trouble/BestScore: Best Score: 0", output);
        Assert.Contains("Mission_002_pit_hell: color 1,0,0", output);
    }

    [Fact]
    public void CreditsRollUpAndGoBack()
    {
        // One second after start the credits are expected at height 56.50, and ResetText is
        // expected to put them back at -20.
        Assert.Contains("Credits: 1 at 0.00,56.50", Run("wait 1", "find Credits"));
        Assert.Contains("Credits: 1 at 0.00,-20.00", Run("call Credits ResetText", "find Credits"));
    }

    [Fact]
    public void QuitFromTheMenuAndFromAMission()
    {
        // The exact match checks that QuitGame prints nothing but "quit" and a newline, both on
        // the menu and in a mission.
        Assert.Equal("quit\n", Run("call MainMenuObj QuitGame"));
        Assert.Equal("quit\n", Run("load Mission_001_graveyard_trouble", "wait 0.1", "call MainGameObj QuitGame"));
    }

    [Fact]
    public void MenuZombiesAreBlownUpByThePersistentMine()
    {
        // After 12 s at least three zombies have spawned, and fewer than three are left alive. The
        // gibs show that the others were blown up, and the mine is still there as a single object.
        Run("wait 12");
        Assert.NotEmpty(All<Zombie_Gib>());
        Assert.Single(All<Tool_Mine>());
        Assert.True(Get<Misc_SpawnZombies>("Spawner").number_of_spawned_zombies >= 3);
        Assert.True(All<Zombie>().Length < 3);
    }

    [Fact]
    public void CloudsWrapOnTheMenuAndStopWhilePausedInAMission()
    {
        Run("wait 5");
        // After 5 s the cloud is expected at a negative x, which the test name reads as wrapped.
        Assert.True(Get<Transform>("Cloud").position.x < 0f);
        Run("load Mission_001_graveyard_trouble", "wait 1.5", "call MainGameObj PauseGame", "wait 0.1");
        float x = Get<Transform>("Cloud").position.x;
        Run("wait 0.5");
        // While the game is paused the cloud must not move over 0.5 s, and after a restart it is
        // expected back at x = 0.
        Assert.Equal(x, Get<Transform>("Cloud").position.x);
        Run("call MainGameObj RestartGame", "wait 0.1");
        Assert.Equal(0f, Get<Transform>("Cloud").position.x);
    }
}
