using UnityEngine;


//used for the fence tool
//if a zombie touches the fence, then the zombie ignores the collision for a certain time
//after that time, the fence gets enabled and turns solid
//also destroys itself if the y position is low or if the game is restarted
public class Tool_fence : MonoBehaviour {

 
    private bool GameRestarting;
    public bool fence_enabled;

	// Use this for initialization
	void Start () {
        fence_enabled = false;
    }
	
	// Update is called once per frame
	void Update () {
        // Reactivating every frame undoes deactivation from elsewhere.
        gameObject.SetActive(true);
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();

        if (GameRestarting == true)
        {
            Destroy(gameObject);

        }
        if (gameObject.transform.position.y < -50f)
        {
            Destroy(gameObject , 0f);
            // A fallen fence frees one spawn slot on its button.
            GameObject.Find("BuFence").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
        }

    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Enemy")
        {
            // Before it lands, zombies pass straight through the fence.
            if(fence_enabled == false)
            {
                // The ignore stays for that zombie-fence pair, so a zombie that passed early keeps
                // passing after the fence turns solid.
                Physics2D.IgnoreCollision(gameObject.GetComponent<BoxCollider2D>(), coll.collider);
            }
           

            if (coll.gameObject.GetComponent<Zombie>().on_ground == false)
            {

            }
        }

        // Landing on ground makes the fence solid once.
        if (coll.gameObject.tag == "ground" && fence_enabled == false)
        {
            fence_enabled = true;
            // Toggling active off and on refreshes its collider after the fence turns solid.
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }

}
