/*
 * Resets saved progress for the first number_of_missions_to_reset missions. Scores and best-time
 * parts go to -1, which the score screens show as 0, and all are locked again except the first.
 * unlock_maps sets every unlock flag for the same range.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_ResetScores : MonoBehaviour {

    public int number_of_missions_to_reset;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void resetScores() {
        for (int i = 0; i < number_of_missions_to_reset; i++) {
            // The key is "mission_00" plus the index, so index 2 gives mission_002. This matches
            // the three-digit names only for indices 0 to 9.
            PlayerPrefs.SetInt("mission_00" + i + "_score", -1);
            PlayerPrefs.SetFloat("mission_00" + i + "_hour", -1);
            PlayerPrefs.SetFloat("mission_00" + i + "_minute", -1);
            PlayerPrefs.SetFloat("mission_00" + i + "_seconds", -1);
            PlayerPrefs.SetInt("mission_00" + i + "_unlocked", 0);

        }

        PlayerPrefs.Save();

        //unlock the first map
        string temp_lock_string = "mission_000_unlocked";
        // Written after the loop has locked mission_000, so the first mission stays playable after
        // a reset.
        PlayerPrefs.SetInt(temp_lock_string, 1);
        PlayerPrefs.Save();

    }

    public void unlock_maps() {
        for (int i = 0; i < number_of_missions_to_reset; i++) {
            PlayerPrefs.SetInt("mission_00" + i + "_unlocked", 1);
        }
    }
}
