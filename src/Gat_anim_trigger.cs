using UnityEngine;


//This class sets the trigger for the gatling gun animation in the intro level
//also resets the trigger if the game gets restarted
public class Gat_anim_trigger : MonoBehaviour {

    private bool GameRestarting;
    public bool triggered;

    // Use this for initialization
    void Start () {
        triggered = false;
    }
	
	// Update is called once per frame
	void Update () {

        // Reset is polled every frame, so triggered stays false for as long as a restart is
        // reported.
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();

        if (GameRestarting == true)
        {
            triggered = false;
        }
    }

    //sets the trigger if the gatling gun touched the trigger
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Only a collider named exactly Gatling sets the trigger; it stays set until a restart.
        if (coll.name == "Gatling")
        {
            triggered = true;
        }
    }
}
