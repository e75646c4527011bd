using UnityEngine;

//Used to add the forcefields onto the zombies
public class Tool_ForceFieldPad : MonoBehaviour {

    private bool GameRestarting;
    public GameObject motherboard;
    private GameObject audio_source;

    public AudioClip forcefield_turn_on;

    // Use this for initialization
    void Start () {

        // Needs an object named Audio Source with an AudioSource, used when the shield triggers.
        audio_source = GameObject.Find("Audio Source");

    }
	
	// Update is called once per frame
	void Update () {

        //if game is restarting, destroy itself
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();

        if (GameRestarting == true)
        {
            Destroy(gameObject);
            // The parent motherboard is destroyed too so no empty holder remains.
            Destroy(motherboard);
        }

        //if the y position is too low, destroy itself
        if (gameObject.transform.position.y < -50f)
        {
            Destroy(gameObject, 0f);
            // Frees one spawn slot on its button when the pad falls away.
            GameObject.Find("BuForcefieldpad").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
        }
    }

    //if a zombie enters the trigger and the forcefield isn't on, then the forcefield gets enabled onto the zombie
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // Zombies that already have a shield pass through without using up the pad.
        if (coll.name == "Zombie(Clone)" && coll.GetComponent<Zombie>().EnabledShield == false)
        {
            audio_source.GetComponent<AudioSource>().PlayOneShot(forcefield_turn_on);
            coll.GetComponent<Zombie>().TurnOnShield();
            // Each pad shields one zombie, then it and its motherboard are removed.
            Destroy(gameObject);
            Destroy(motherboard);
        }
    }
}
