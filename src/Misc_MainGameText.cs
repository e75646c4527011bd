/*
 * Holds the mission's pause and restart state and the on-screen guide text. The score, timer,
 * spawner, clouds and other scene objects poll isGamePaused and isGameBeingRestarted each frame
 * rather than being called. RestartGame raises the restart flag for one second, the window in
 * which those objects reset themselves, and then shows a start banner for four seconds. GameOver
 * and PlayerWins swap the HUD for an end canvas and pause. With tutorial set, Update steps through
 * a sequence of hints driven by the spawn count and tutorial trigger objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Misc_MainGameText : MonoBehaviour {

    public string gametext;
    public bool tutorial;
    public GameObject hud_canvas;
    public GameObject main_game_text;
    public GameObject gameovercanvas;
    public GameObject playerwincanvas;
    bool GamePaused;
    bool restartgame;
    GameObject ZombieSpawner;
    /// <summary>
    /// Prefix for every preference key of this mission, such as mission_000. Misc_Score and
    /// Misc_GameTimeStat read it.
    /// </summary>
    public string map_data_name;

    //tutorial objects
    GameObject tut_inv_fence_1;
    GameObject tut_trigger_jumppad_start;
    GameObject tut_trigger_jumppad_finish;
    GameObject tut_trigger_gat_start;
    GameObject tut_trigger_gat_finished;
    GameObject tut_end;

    void Start() {
        // Applies saved volumes as the main menu does, scaling stored 0 to 10 values by one tenth.
        GameObject MainAudio = GameObject.Find("Audio Source");
        GameObject AmbianceAudio = GameObject.Find("AmbianceSound");
        GameObject MusicAudio = GameObject.Find("MusicEmitter");
        string volume_prefs_name = "game_volume";
        if (PlayerPrefs.HasKey(volume_prefs_name)) {
            MainAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt(volume_prefs_name) / 10f;
            AmbianceAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt(volume_prefs_name) / 10f;
        }

        string music_volume_prefs_name = "game_music_volume";
        if (PlayerPrefs.HasKey(music_volume_prefs_name)) {
            MusicAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt(music_volume_prefs_name) / 10f;
        }

        ZombieSpawner = GameObject.Find("Spawner");
        gametext = "";
        // Starts the mission through the same restart path, so everything begins inside the
        // one-second reset window. The tutorial objects found below are not used until that window
        // closes, because Update checks restartgame first.
        RestartGame();

        tut_inv_fence_1 = GameObject.Find("Inv_fence 1");
        tut_trigger_jumppad_start = GameObject.Find("tut_jumppad_start");
        tut_trigger_jumppad_finish = GameObject.Find("tut_jumppad_finished");

        tut_trigger_gat_start = GameObject.Find ("tut_gat_start");
        tut_trigger_gat_finished = GameObject.Find ("tut_gat_finished");
        tut_end = GameObject.Find ("tut_end");
    }

    // Update is called once per frame
    void Update() {
        // Copies gametext to the label every frame, so the other methods only need to change the
        // string.
        this.main_game_text.GetComponent<Text>().text = gametext;

        // Each hint check below overwrites gametext, so when several conditions hold, the last one
        // listed wins. The first hint waits until more than one zombie has spawned.
        if (tutorial && !restartgame) {
            if (gametext == "") {
                if (ZombieSpawner.GetComponent<Misc_SpawnZombies>().number_of_spawned_zombies > 1) {
                    gametext = "Place a fence to the left so the Zombies don't die in the pit!";
                }
            } else {
                if (ZombieSpawner.GetComponent<Misc_SpawnZombies>().number_of_spawned_zombies > 6) {
                    gametext = "Now place a mine close to the right end of the fence to help them escape!";
                }
                // This hint is shown once the SpriteRenderer of "Inv_fence 1" is disabled.
                if (tut_inv_fence_1.GetComponent<SpriteRenderer> ().enabled == false || tut_inv_fence_1.GetComponent<SpriteRenderer> ().enabled == false) {
                    gametext = "Good! Note that you can remove missplaced mines and other objects with the pickup tool.";
                }
                // Each of these hints appears once its trigger object's triggered flag is set.
                if (tut_trigger_jumppad_start.GetComponent<Tut_simple_trigger> ().triggered) {
                    gametext = "Now place a jumppad close to the pit to make the zombies jump over!";
                }
                if (tut_trigger_jumppad_finish.GetComponent<Tut_simple_trigger> ().triggered) {
                    gametext = "You can always change the speed of the game with the speed controls to get more time to think.";
                }

                if (tut_trigger_gat_start.GetComponent<Tut_simple_trigger> ().triggered) {
                    gametext = "Place a shield to protect your zombies from bullets!";
                }
                if (tut_trigger_gat_finished.GetComponent<Tut_simple_trigger> ().triggered) {
                    gametext = "Nice work! Now use the speed controls to speed up the zombies exit!";
                }
                if (tut_end.GetComponent<Tut_simple_trigger> ().triggered) {
                    gametext = "Congratulations! You have completed the tutorial!";
                }
            }
        }
    }

    public void RestartGame() {
        gametext = "";
        UnpauseGame();
        restartgame = true;
        // Invoke runs stopRestart after one second of scaled game time. Until then,
        // isGameBeingRestarted returns true on every frame.
        Invoke("stopRestart", 1f);


    }

    private void stopRestart() {
        restartgame = false;
        gametext = "GUIDE THE ZOMBIES TO THE CHURCH!";
        // ClearText empties the banner after four seconds. In tutorial mode this lets the first
        // hint check run again.
        Invoke("ClearText", 4f);
    }

    public void PauseGame() {
        GamePaused = true;
    }
    
    public void ClearText() {
        gametext = "";
    }

    public void QuitGame() {
        Application.Quit();
    }

    public void UnpauseGame() {
        // Shows the HUD again after GameOver or PlayerWins hid it; RestartGame reaches this
        // through UnpauseGame.
        hud_canvas.SetActive(true);
        GamePaused = false;

    }

    public void GameOver() {
        hud_canvas.SetActive(false);
        gameovercanvas.SetActive(true);
        PauseGame();
    }

    public void PlayerWins() {
        hud_canvas.SetActive(false);
        playerwincanvas.SetActive(true);
        PauseGame();
    }

    public bool isGamePaused() {
        return GamePaused;
    }

    public bool isGameBeingRestarted() {
        return restartgame;
    }
}
