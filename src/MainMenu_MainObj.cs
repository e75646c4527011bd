/*
 * Prepares the main menu when it loads. It can wipe all saved preferences, and it hides the
 * map-unlock controls outside debug builds. It applies the stored sound and music volumes to the
 * menu's audio sources and writes the mission unlock flags that the menu reads. Unlock flags are
 * only ever set to 1 here, so a mission unlocked earlier stays unlocked. QuitGame closes the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainMenu_MainObj : MonoBehaviour {

    public bool clear_prefs;
    public bool unlock_map_2;
    public bool unlock_map_3;
    // Use this for initialization
    void Start() {
        // This runs first in Start, so the volume and unlock steps below see empty preferences
        // after a wipe. The flag is cleared so the wipe does not repeat for this object.
        if (clear_prefs) {
            PlayerPrefs.DeleteAll();
            clear_prefs = false;
        }
        if(!Debug.isDebugBuild) {
            GameObject unlock_maps = GameObject.Find("UnlockMaps");
            unlock_maps.SetActive(false);
        }

        GameObject MainAudio = GameObject.Find("Audio Source");
        GameObject AmbianceAudio = GameObject.Find("AmbianceSound");
        GameObject MusicAudio = GameObject.Find("MusicEmitter");
        string volume_prefs_name = "game_volume";
        if (PlayerPrefs.HasKey(volume_prefs_name)) {
            // Volumes are stored as whole numbers from a 0 to 10 slider, so a stored 7 becomes a
            // volume of 0.7.
            MainAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt(volume_prefs_name) / 10f;
            AmbianceAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt(volume_prefs_name) / 10f;
        }

        string music_volume_prefs_name = "game_music_volume";
        if (PlayerPrefs.HasKey(music_volume_prefs_name)) {
            MusicAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetInt(music_volume_prefs_name) / 10f;
        }

        //unlock the maps we want to unlock
        string temp_lock_string = "mission_000_unlocked";
        // The first mission is unlocked on every menu load, including right after clear_prefs has
        // wiped everything.
        PlayerPrefs.SetInt(temp_lock_string, 1);
        PlayerPrefs.Save();

        if(unlock_map_2) {
            temp_lock_string = "mission_001_unlocked";
            PlayerPrefs.SetInt(temp_lock_string, 1);
            PlayerPrefs.Save();
        }

        if (unlock_map_3) {
            temp_lock_string = "mission_002_unlocked";
            PlayerPrefs.SetInt(temp_lock_string, 1);
            PlayerPrefs.Save();
        }
    }

    // Update is called once per frame
    void Update() {

    }

    public void QuitGame() {
        Application.Quit();
    }
}
