/*
 * Counts elapsed play time for the current mission, shows it on a Text label, and saves it as a
 * best time when Misc_Score asks. Each frame it reads the pause and restart flags and the mission
 * key from Misc_MainGameText. A restart zeroes the clock and a pause stops it. SaveNow stores
 * hours, minutes and seconds under separate keys built from that mission key, either
 * unconditionally or only when the new total is faster.
 */
using UnityEngine;
using UnityEngine.UI;

public class Misc_GameTimeStat : MonoBehaviour {

    float timesincestart;
    bool GameRestarting;
    bool MainGamePaused;
    /// <summary>
    /// Refreshed every frame from Misc_MainGameText and used by SaveNow to build the save keys.
    /// </summary>
    string map_data_name;

    float seconds;
    float minutes;
    float hours;
    string timeString;

    void Start() {

        seconds = 0;
    }

    private void Update() {
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        MainGamePaused = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGamePaused();
        map_data_name = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().map_data_name;
        if (GameRestarting) {
            seconds = 0;
            minutes = 0;
            hours = 0;
        }
        if (!MainGamePaused) {
            seconds = seconds + Time.deltaTime;
        }
        // Once seconds exceeds 59, for example at 59.01, it resets to 0 and minutes goes up by
        // one.
        if (seconds > 59) {
            seconds = 0;
            minutes++;
        }
        // Minutes roll into hours the same way, and hours have no upper limit.
        if (minutes > 59) {
            minutes = 0;
            hours++;
        }

        // Uses the same format as getTime. The "00" format rounds, so 12.6 seconds shows as 13.
        this.gameObject.GetComponent<Text>().text = "TIME: " + hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
    }
    public string getTime() {
        string temp = "TIME: " + hours.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");
        return temp;
    }

    public void SaveNow(bool check_if_lower) {
        SaveTime(hours, minutes, seconds, map_data_name, check_if_lower);
    }

    /// <summary>
    /// With check true, the faster of the stored and new times is kept. With check false, or with
    /// no stored hour key, all three parts are overwritten.
    /// </summary>
    private void SaveTime(float hour1, float minute1, float seconds1, string map_data_name, bool check) {

        string temp_hours_string = map_data_name + "_hour";
        float temp_hour = hour1;
        string temp_minutes_string = map_data_name + "_minute";
        float temp_minutes = minute1;
        string temp_seconds_string = map_data_name + "_seconds";
        float temp_seconds = seconds1;

        if (PlayerPrefs.HasKey(temp_hours_string)) {
            if (check) {
                // Compares the whole times, so 00:01:30 is faster than 00:02:10; the -1 of a reset
                // and the 0 the menu seeds mean no time yet.
                float stored_time = PlayerPrefs.GetFloat(temp_hours_string) * 3600 + PlayerPrefs.GetFloat(temp_minutes_string) * 60 + PlayerPrefs.GetFloat(temp_seconds_string);
                // Example: a stored 00:02:10 totals 130 s and a new 00:01:30 totals 90 s. Since
                // 130 >= 90, the new time is written; a tie also overwrites.
                if (stored_time <= 0 || stored_time >= temp_hour * 3600 + temp_minutes * 60 + temp_seconds) {
                    PlayerPrefs.SetFloat(temp_hours_string, temp_hour);
                    PlayerPrefs.SetFloat(temp_minutes_string, temp_minutes);
                    PlayerPrefs.SetFloat(temp_seconds_string, temp_seconds);
                }
            } else {
                PlayerPrefs.SetFloat(temp_hours_string, temp_hour);
                PlayerPrefs.SetFloat(temp_minutes_string, temp_minutes);
                PlayerPrefs.SetFloat(temp_seconds_string, temp_seconds);
            }
        } else {
            PlayerPrefs.SetFloat(temp_hours_string, temp_hour);
            PlayerPrefs.SetFloat(temp_minutes_string, temp_minutes);
            PlayerPrefs.SetFloat(temp_seconds_string, temp_seconds);
        }
        PlayerPrefs.Save();
    }
}
