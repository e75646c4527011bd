/*
 * Tracks the mission's score and the counts of saved and dead zombies, shows the counts on text
 * labels, and decides the outcome each frame. Once every zombie is accounted for, any saved zombie
 * means a win. A win saves the score, may save the time through Misc_GameTimeStat, and unlocks the
 * next mission. All zombies dead means game over. A restart from Misc_MainGameText zeroes all
 * three values.
 */
using UnityEngine;
using UnityEngine.UI;


public class Misc_Score : MonoBehaviour {

    public int score;
    public int number_of_dead_zombies;
    public int number_of_saved_zombies;

    GameObject SpawnZombies_obj;
    GameObject MainGameText;
    GameObject ZombieDeadText;
    GameObject ZombieSavedText;

    bool GameRestarting;

    public GameObject time_obj;

    // Use this for initialization
    void Start()
    {
        score = 0;
        number_of_dead_zombies = 0;
        number_of_saved_zombies = 0;

        SpawnZombies_obj = GameObject.Find("Spawner");
        MainGameText = GameObject.Find("MainGameObj");
        ZombieDeadText = GameObject.Find("ZombieDeadText");
        ZombieSavedText = GameObject.Find("ZombieSavedText");
    }

    // Update is called once per frame
    void Update()
    {

        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        if (GameRestarting) {
            score = 0;
            number_of_dead_zombies = 0;
            number_of_saved_zombies = 0;
        }
        // Example: with max_zombies 10, seven saved and three dead reach 10 with at least one
        // saved, so the player wins. The condition stays true on later frames, so the win handling
        // repeats each frame until a restart zeroes the counts.
        if (number_of_saved_zombies + number_of_dead_zombies >= SpawnZombies_obj.GetComponent<Misc_SpawnZombies>().max_zombies && number_of_saved_zombies>0) {
            MainGameText.GetComponent<Misc_MainGameText>().PlayerWins();
            SaveScore(score, MainGameText.GetComponent<Misc_MainGameText>().map_data_name);
            Unlock_next_map(MainGameText.GetComponent<Misc_MainGameText>().map_data_name);
        }
        // A loss needs every zombie dead and none saved. With 0 saved and 10 of 10 dead, the win
        // check fails and this one fires.
        if (number_of_dead_zombies >= SpawnZombies_obj.GetComponent<Misc_SpawnZombies>().max_zombies && number_of_saved_zombies <= 0) {
            MainGameText.GetComponent<Misc_MainGameText>().GameOver();
        }

        ZombieSavedText.GetComponent<Text>().text = "" + number_of_saved_zombies;
        ZombieDeadText.GetComponent<Text>().text = "" + number_of_dead_zombies;
    }
    /// <summary>
    /// Only the first two missions unlock a successor. Any other key leaves preferences unchanged.
    /// </summary>
    void Unlock_next_map(string map_data_name) {
        if(map_data_name == "mission_000") {
            string temp_string = "mission_001_unlocked";
            PlayerPrefs.SetInt(temp_string, 1);
            PlayerPrefs.Save();
        } else if (map_data_name == "mission_001") {
            string temp_string = "mission_002_unlocked";
            PlayerPrefs.SetInt(temp_string, 1);
            PlayerPrefs.Save();
        }
    }

    private void SaveScore(int score, string map_data_name) {
        string temp_string = map_data_name + "_score";
        int temp_score = score;
        if (PlayerPrefs.HasKey(temp_string)) {
            // A lower score changes nothing, neither score nor time. An equal score, such as
            // stored 5 and new 5, saves the time only if it is faster. A higher score, such as
            // stored 5 and new 8, overwrites the time as well.
            if (PlayerPrefs.GetInt(temp_string) <= temp_score) {
                if (PlayerPrefs.GetInt(temp_string) - temp_score == 0) {
                    time_obj.GetComponent<Misc_GameTimeStat>().SaveNow(true);
                } else {
                    time_obj.GetComponent<Misc_GameTimeStat>().SaveNow(false);
                }
                PlayerPrefs.SetInt(temp_string, temp_score);
            }
        } else {
            // With no stored score, the score is written but the time is not saved on this path.
            PlayerPrefs.SetInt(temp_string, temp_score);
        }
        PlayerPrefs.Save();
    }
}
