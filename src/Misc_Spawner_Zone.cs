/*
 * Holds the active and disabled flags for a spawn zone. Start sets active and clears disabled, and
 * each restart window of Misc_MainGameText does the same again. With main_menu set, the restart
 * lookup is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class Misc_Spawner_Zone : MonoBehaviour {

    public bool active;
    public bool disabled;
    bool GameRestarting;
    public bool main_menu;

    // Use this for initialization
    void Start () {
        active = true;
        disabled = false;
	}
	
	// Update is called once per frame
	void Update () {
        if (main_menu == false)
        {
            GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
            if (GameRestarting) {
                disabled = false;
                active = true;
            }
        }
    }
}
