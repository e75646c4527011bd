/*
 * Fills a Text label with a mission's saved best score or best time, read from keys built from
 * map_data_name. The work runs once after the component starts or is re-enabled, because OnDisable
 * clears checked_once. The result is kept in text_string and written to the label every frame. In
 * score mode it also colours the parent's Image by the mission's state. Missing keys are seeded in
 * preferences so later reads find them. A stored -1, the value a reset writes, is shown as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu_load_score : MonoBehaviour {

    public string map_data_name;
    public bool score;
    public bool time;
    string text_string;
    /// <summary>
    /// False until the first Update after start or re-enable, so disabling and re-enabling the
    /// object makes it re-read preferences.
    /// </summary>
    bool checked_once;
    int checked_temp;

    // Use this for initialization
    void Start() {
        checked_once = false;
    }

    private void OnDisable() {
        checked_once = false;
    }

    // Update is called once per frame
    void Update() {
        if (!checked_once) {
            checked_once = true;
            // Only one of score and time may be set. With both or neither set, no branch runs and
            // text_string keeps its previous value.
            if (score && !time) {
                text_string = "Best Score: ";
                int temp_score = -1;
                int temp_unlocked = 0;
                string temp_string = map_data_name + "_score";
                string temp_unlocked_string = map_data_name + "_unlocked";
                if (PlayerPrefs.HasKey(temp_string)) {
                    temp_score = PlayerPrefs.GetInt(temp_string);
                    if(PlayerPrefs.HasKey(temp_unlocked_string)) {
                        temp_unlocked = PlayerPrefs.GetInt(temp_unlocked_string);
                    }
                    // Green means unlocked with a recorded score, and yellow means unlocked with
                    // no score yet (negative, such as a reset's -1). Red is anything else,
                    // including a locked mission or a missing unlock key.
                    if(temp_score >= 0 && temp_unlocked==1) {
                        GameObject temp = this.gameObject.transform.parent.gameObject;
                        temp.GetComponent<UnityEngine.UI.Image>().color = Color.green;
                    } else if (temp_score < 0 && temp_unlocked == 1) {
                        GameObject temp = this.gameObject.transform.parent.gameObject;
                        temp.GetComponent<UnityEngine.UI.Image>().color = Color.yellow;
                    } else {
                        GameObject temp = this.gameObject.transform.parent.gameObject;
                        temp.GetComponent<UnityEngine.UI.Image>().color = Color.red;
                    }
                    if (temp_score == -1) {
                        temp_score = 0;
                    }
                    text_string = "Best Score: " + temp_score;
                } else {
                    // With no score key, -1 is seeded so it reads as "no score yet". The parent's
                    // colour is left unchanged in this case.
                    int reset_to = -1;
                    PlayerPrefs.SetInt(temp_string,reset_to);
                    PlayerPrefs.Save();
                    text_string = "Best Score: " + 0;
                }

            }

            if (time && !score) {
                text_string = "Best Time: ";
                string temp_hour_string = map_data_name + "_hour";
                float hour = 0;
                if (PlayerPrefs.HasKey(temp_hour_string)) {
                    hour = PlayerPrefs.GetFloat(temp_hour_string);
                    if(hour==-1) {
                        hour = 0;
                    }
                    // The "00" format pads to two digits, so 5 shows as 05. A fractional float is
                    // rounded, so 7.6 shows as 08.
                    text_string = text_string + hour.ToString("00")+ ":";
                } else {
                    hour = 0;
                    // Missing time keys are seeded with 0, not -1. SaveTime in Misc_GameTimeStat
                    // treats a stored total of 0 as no time, the same as -1.
                    PlayerPrefs.SetFloat(temp_hour_string, 0f);
                    PlayerPrefs.Save();
                    text_string = text_string + hour.ToString("00")+ ":";
                }

                string temp_string_minute = map_data_name + "_minute";
                float minute = 0;
                if (PlayerPrefs.HasKey(temp_string_minute)) {
                    minute = PlayerPrefs.GetFloat(temp_string_minute);
                    if (minute == -1) {
                        minute = 0;
                    }
                    text_string = text_string + minute.ToString("00")+ ":";
                } else {
                    minute = 0;
                    PlayerPrefs.SetFloat(temp_string_minute, 0f);
                    PlayerPrefs.Save();
                    text_string = text_string + minute.ToString("00")+ ":";
                }

                string temp_string_seconds = map_data_name + "_seconds";
                if (PlayerPrefs.HasKey(temp_string_seconds)) {
                    float seconds = PlayerPrefs.GetFloat(temp_string_seconds);
                    if (seconds == -1) {
                        seconds = 0;
                    }
                    // Example: hour 0, minute 1 and seconds 30.2 produce "Best Time: 00:01:30".
                    text_string += seconds.ToString("00");
                } else {
                    float temp = 0f;
                    PlayerPrefs.SetFloat(temp_string_seconds, temp);
                    PlayerPrefs.Save();
                    text_string += temp.ToString("00");
                }

            }
        }
        // This runs every frame, outside the once-only block, so the label is rewritten even when
        // nothing was reloaded.
        this.gameObject.GetComponent<Text>().text = text_string;
    }
}
