/*
 * Binds a slider to the music volume. SetMusicVolume loads the saved 0 to 10 value into the slider
 * and the music source, and ChangeMusicVolume writes slider changes back. ChangeMusicVolume uses
 * the source cached by SetMusicVolume, so Start must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_MusicVolume : MonoBehaviour {


    /// <summary>
    /// Set in SetMusicVolume even when no volume has been saved yet.
    /// </summary>
    private GameObject MusicAudio;

    // Use this for initialization
    void Start () {
        SetMusicVolume();
     }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetMusicVolume() {
        MusicAudio = GameObject.Find("MusicEmitter");
        string volume_prefs = "game_music_volume";
        if (PlayerPrefs.HasKey(volume_prefs)) {
            this.gameObject.GetComponent<Slider>().value = PlayerPrefs.GetInt(volume_prefs);
            MusicAudio.GetComponent<AudioSource>().volume = ((float)PlayerPrefs.GetInt(volume_prefs) / 10);
        }
    }

    public void ChangeMusicVolume() {
        // The cast truncates, so a slider at 6.8 gives 6 and a volume of 0.6.
        int actual_value = (int)this.gameObject.GetComponent<Slider>().value;
        MusicAudio.GetComponent<AudioSource>().volume = ((float)actual_value / 10);
        string volume_pref = "game_music_volume";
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
