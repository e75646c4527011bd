using UnityEngine;

/// <summary>
/// Applies the saved effects volume to this object's AudioSource every frame, so slider changes
/// take effect at once.
/// </summary>
public class Misc_SetVolumeForThisObj : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        string volume_prefs = "game_volume";
        if (PlayerPrefs.HasKey(volume_prefs)) {
            this.gameObject.GetComponent<AudioSource>().volume = ((float)PlayerPrefs.GetInt(volume_prefs) / 10);
        }
    }
}
