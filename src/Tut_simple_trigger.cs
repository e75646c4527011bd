using UnityEngine;

public class Tut_simple_trigger : MonoBehaviour {

    private bool GameRestarting;
    public bool triggered;

	// Use this for initialization
	void Start () {

        triggered = false;
	}
	
	// Update is called once per frame
	void Update () {

        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();

        if (GameRestarting == true)
        {
            // Restart clears the trigger so tutorial steps can fire again.
            triggered = false;
        }
    }

    //if a zombie enters the trigger, it gets triggered
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Only clone zombies set it; it stays set until a restart.
        if (coll.name == "Zombie(Clone)")
        {
            triggered = true;
        }
    }
}
