/*
 * Binds a slider to the game sound volume, which drives two sources from one saved 0 to 10 value:
 * the main audio and the ambiance sound. SetSoundVolume runs in Start to find and cache both
 * sources and load the saved value into the slider. ChangeSoundVolume applies and saves a new
 * slider value through those cached references, so it depends on SetSoundVolume having run.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_Volume : MonoBehaviour {

    private GameObject MainAudio;
    private GameObject AmbianceAudio;
    // Use this for initialization
    void Start () {
        SetSoundVolume();
     }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetSoundVolume() {
        // Cached in fields because ChangeSoundVolume reads these references instead of searching
        // again.
        MainAudio = GameObject.Find("Audio Source");
        AmbianceAudio = GameObject.Find("AmbianceSound");
        string volume_prefs = "game_volume";
        if (PlayerPrefs.HasKey(volume_prefs)) {
            this.gameObject.GetComponent<Slider>().value = PlayerPrefs.GetInt(volume_prefs);
            MainAudio.GetComponent<AudioSource>().volume = ((float)PlayerPrefs.GetInt(volume_prefs) / 10);
            AmbianceAudio.GetComponent<AudioSource>().volume = ((float)PlayerPrefs.GetInt(volume_prefs) / 10);
        }
    }

    public void ChangeSoundVolume() {
        // The cast truncates, so a slider value of 3.9 becomes 3, is stored as 3 and plays at 0.3.
        int actual_value = (int)this.gameObject.GetComponent<Slider>().value;
        MainAudio.GetComponent<AudioSource>().volume = ((float)actual_value / 10);
        AmbianceAudio.GetComponent<AudioSource>().volume = ((float)actual_value / 10);
        string volume_pref = "game_volume";
        // The key is written only when it is missing or differs, but Save runs either way.
        if (PlayerPrefs.HasKey(volume_pref)) {
            if (PlayerPrefs.GetInt(volume_pref) != actual_value) {
                PlayerPrefs.SetInt(volume_pref, actual_value);
            }
        } else {
            PlayerPrefs.SetInt(volume_pref, actual_value);
        }
        PlayerPrefs.Save();

    }
}
