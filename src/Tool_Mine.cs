using UnityEngine;

//Used to add a mine which explodes after detecting a zombie
//The range of the explosion can be changed and the mine can be static
public class Tool_Mine : MonoBehaviour {

    public int detection_range;
    public int explosion_range;
    public bool persistent;
    public bool static_explode_once;
    public bool mainmenu;
    
    private GameObject audio_source;
    public AudioClip explosion_sound;
    public GameObject explosion;
    public bool on_ground;
    private bool GameRestarting;

    // Use this for initialization
    void Start () {

        GameRestarting = false;
        audio_source = GameObject.Find("Audio Source");
    }
	
	// Update is called once per frame
	void Update () {


        // The main menu has no MainGameObj, so the restart lookup is skipped there and
        // GameRestarting stays false.
        if (mainmenu == false)
        {
            GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        }

        //if game gets restarted, and mine isn't static, then the mine disappears
        if (GameRestarting == true && persistent == false && static_explode_once == false)
        {
            Destroy(gameObject);
        }

        if(gameObject.transform.position.y < -50f)
        {
            Destroy(gameObject, 0f);
            // A mine that falls below -50 frees its spawn slot on the mine button.
            GameObject.Find("BuMine").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
        }
    }

    //making sure the mine is on the ground
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (on_ground == false)
        {
            // Until landed, the mine passes through anything but ground, so it falls onto the
            // floor instead of resting on zombies or tools.
            if (coll.gameObject.tag != "ground")
            {
                Physics2D.IgnoreCollision(gameObject.GetComponent<BoxCollider2D>(), coll.collider);
            }
        }

        if (coll.gameObject.tag == "ground") {

            on_ground = true;
        }
    }

    //detects zombies in a certain radius of the mine.
    //if a zombie is detected, it disappears the mine and the surrounding objects are also affected

    void FixedUpdate () {

        //Detecting surroundings within a radius
        Collider2D[] touchedObject = Physics2D.OverlapCircleAll(gameObject.transform.position, detection_range);

        foreach (Collider2D collider in touchedObject)
        {
            
            // One explosion pass runs per matching collider, so two zombies in range give two
            // blasts in one step.
            if(collider.name == "Zombie(Clone)" && on_ground == true)
            {
                // Blast radius is separate from detection radius, e.g. detect at 2 and clear at 4.
                Collider2D[] affectedObjects = Physics2D.OverlapCircleAll(gameObject.transform.position, explosion_range);

                
                // The animation only plays if the explosion object is active.
                if (explosion.activeSelf)
                {
                    explosion.GetComponent<Animator>().SetBool("Exploding", true);
                }

                

                audio_source.GetComponent<AudioSource>().PlayOneShot(explosion_sound);

                for (int i = 0; i < affectedObjects.Length; i++)
                {
                    //Interactions
                    //Wall,Turners,Barrel: disappear
                    //Mines: disappear except itself
                    //Jumppads: Disappear
                    //Zombies: Die
                    Collider2D collider_affected = affectedObjects[i];

                    // Obstacles are hidden and made non-solid, not destroyed, so they can be
                    // restored later.
                    if (collider_affected.tag == "Obstacle")
                    {
                        collider_affected.GetComponent<SpriteRenderer>().enabled = false;
                        collider_affected.GetComponent<BoxCollider2D>().enabled = false;
                    }

                    else if (collider_affected.tag == "Jumppad")
                    {
                        Destroy(collider_affected.gameObject);
                        GameObject.Find("BuJumppad").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
                    }

                    else if (collider_affected.tag == "Mines")
                    {
                        // Persistent mines survive neighbouring blasts.
                        if(collider_affected.GetComponent<Tool_Mine>().persistent == false)
                        {
                            // The exploding mine is skipped here; its own cleanup is delayed so
                            // the explosion can play.
                            if (collider_affected.gameObject != gameObject)
                            {
                                Destroy(collider_affected.gameObject);
                                GameObject.Find("BuMine").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
                            }
                        }
                        
                    }

                    else if (collider_affected.tag == "Enemy")
                    {
                        // Zombies in range are killed with a fixed force of 0, 700, 800.
                        collider_affected.gameObject.GetComponent<Zombie>().kill_zombie(collider_affected.gameObject,0f, 700f,800f);
                    }
                }

                // Removal waits half a second so the explosion animation and sound can play first.
                Invoke("DestroyMine", 0.5f);


            }
        }
    }

    //destroy itself after a certain time if it is not persistent
    void DestroyMine()
    {
        if(persistent == false)
        {
            // Only non-persistent mines free a spawn slot and are destroyed; persistent ones stay
            // to fire again.
            GameObject.Find("BuMine").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
            Destroy(gameObject);
        }

        // Resetting the flag lets a persistent mine play its explosion again next time.
        explosion.GetComponent<Animator>().SetBool("Exploding", false);
       
        // Clears any further queued calls from repeated detections.
        CancelInvoke("DestroyMine");

    }
}
