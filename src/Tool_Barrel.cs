/*
 * Gives a barrel prop a random look and removes it when the game restarts. Start picks one of five
 * template objects and copies that object's sprite into this object's SpriteRenderer. Update polls
 * the restart flag on MainGameObj each frame and destroys the barrel once it reads true.
 */
using UnityEngine;

public class Tool_Barrel : MonoBehaviour {

    
    
    private bool GameRestarting;
    public GameObject barrel_1;
    public GameObject barrel_2;
    public GameObject barrel_3;
    public GameObject barrel_front;
    public GameObject barrel_darker;
    

    // Use this for initialization
    void Start () {

        // The integer overload of Random.Range excludes its upper bound, so x is 0 through 4. Each
        // of the five branches below has a one-in-five chance, and exactly one of them runs.
        int x = Random.Range(0, 5);
        

        if (x == 0)
        {
            // Only the sprite is copied; the template objects must each have a SpriteRenderer, and
            // their other settings are not transferred.
            gameObject.GetComponent<SpriteRenderer>().sprite = barrel_1.GetComponent<SpriteRenderer>().sprite;

        }
        else if (x == 1)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = barrel_2.GetComponent<SpriteRenderer>().sprite;

        }
       else if (x == 2)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = barrel_3.GetComponent<SpriteRenderer>().sprite;
        }
       else if (x == 3)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = barrel_front.GetComponent<SpriteRenderer>().sprite;
        }
       else if (x == 4)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = barrel_darker.GetComponent<SpriteRenderer>().sprite;
        }
    }
	
	// Update is called once per frame
	void Update () {

        // Requires a scene object named "MainGameObj" with Misc_MainGameText every frame this
        // barrel exists.
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();

        if (GameRestarting == true)
        {
            // Destruction takes effect at the end of the frame, so the rest of this Update still
            // completes.
            Destroy(gameObject);
        }
    }
}
