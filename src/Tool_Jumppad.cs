using UnityEngine;

//Used to make the zombies jump high in the air
public class Tool_Jumppad : MonoBehaviour {

    public GameObject motherboard;
    public AudioClip jumpsound;
    private bool GameRestarting;
    private GameObject audio_source;


    // Use this for initialization
    void Start (){

        // Sound for each launch comes from the object named Audio Source.
        audio_source = GameObject.Find("Audio Source");
    }
	
	// Update is called once per frame
	void Update () {

        //Destroy if game gets restarted
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        if (GameRestarting == true)
        {
            Destroy(gameObject);
            // Removes the parent holder as well on restart.
            Destroy(motherboard);
        }

        //Destroy itself if the y position is too low
        if (gameObject.transform.position.y < -50f)
        {
            Destroy(gameObject,0f);
            // Frees one spawn slot on the jump pad button after a fall.
            GameObject.Find("BuJumppad").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
        }
    }

    //If a zombie enters the trigger, the zombie gets an upwards force applied to the zombie
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Enemy")
        {
            audio_source.GetComponent<AudioSource>().PlayOneShot(jumpsound);
            // The pad is not used up, so every zombie entering is relaunched with a set speed.
            coll.GetComponent<Zombie>().moveSpeed = 14f;
            // Pure upward push: 0 horizontal, 40 vertical.
            coll.GetComponent<Zombie>().AddJumpForce(0f, 40f);
        }
    }

}
