/*
 * Loads a mission scene only when its PlayerPrefs unlock key holds 1; any other scene name is
 * replaced by "main_menu", which loads without a check.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu_LoadLevel : MonoBehaviour {

	public string Leveltoload;

	void Start () {

	}

	void Update () {

	}

	public void LoadLevel(){	

		string Missionunlocked = string.Empty;
		int unlocked = 0;

		if (Leveltoload == "Mission_000_tutorial") {
			Missionunlocked = "mission_000_unlocked";
		} else if (Leveltoload == "Mission_001_graveyard_trouble") {
			Missionunlocked = "mission_001_unlocked";
		} else if (Leveltoload == "Mission_002_pit_hell") {
			Missionunlocked = "mission_002_unlocked";
		} else {
			// This rewrites the field itself, so later calls also load the main menu.
			Leveltoload = "main_menu";
		}

		if (Leveltoload != "main_menu") {
			// A missing key, or a value other than 1, leaves the current scene in place.
			if (PlayerPrefs.HasKey (Missionunlocked)) {
				unlocked = PlayerPrefs.GetInt (Missionunlocked);
				
				if (unlocked == 1 && Missionunlocked != string.Empty) {
					SceneManager.LoadScene (Leveltoload);
				}
			}
		} else {
			SceneManager.LoadScene (Leveltoload);
		}
	}

}
