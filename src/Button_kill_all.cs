/*
 * A sprite button that switches a kill mode. While the mode is active, every left-button press
 * over an object named "Zombie(Clone)" destroys it and adds one to
 * Misc_Score.number_of_dead_zombies. The mode is flipped on mouse release over an object that has
 * this button's name. Switching it on first calls disable_all_buttons so the placement toggles go
 * off, and turns the sprite black. Switching off, or any frame where the mode is inactive,
 * restores white.
 */
using UnityEngine;


//Allows to kill all zombies by pressing the button and then tapping on each zombie
public class Button_kill_all : MonoBehaviour {

    public bool button_active;

    private Button_Disable_all_buttons disable_buttons;
    private Misc_Score score;

    // Use this for initialization
    void Start () {
        button_active = false;
        // Requires a scene object named "Score" carrying Misc_Score; it is looked up once and
        // reused for every kill.
        score = GameObject.Find("Score").GetComponent<Misc_Score>();
    }
	
	// Update is called once per frame
	void Update () {

        // The lookup runs every frame, so an object named "Disable_all_buttons" with that
        // component must exist whenever this button is switched on.
        disable_buttons = GameObject.Find("Disable_all_buttons").GetComponent<Button_Disable_all_buttons>();

        if (button_active == false)
        {
            gameObject.GetComponent<SpriteRenderer>().color = Color.white;
        }

        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch(Input.mousePosition, "began");

        }
        if (Input.GetMouseButtonUp(0))
        {
            CheckTouch(Input.mousePosition, "ended");
        }
    }

    void CheckTouch(Vector3 pos, string phase)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPos);
        
        

        if (hit != null)
        {
            if (phase == "began")
            {
                if (button_active == true)
                {
                    // Matching by exact name means only clones of a prefab named Zombie count; the
                    // original prefab or renamed objects are ignored.
                    if (hit.gameObject.name == "Zombie(Clone)")
                    {
                        Destroy(hit.gameObject);
                        score.number_of_dead_zombies++;
                    }
                }
            }

            else if (phase == "ended")

            {
                // The toggle test compares names rather than object identity, so releasing over
                // any object with this button's name flips the mode.
                if (hit.gameObject.name == gameObject.name)
                {
                    if(button_active == true)
                    {
                        button_active = false;
                        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                    }
                    else if(button_active == false)
                    {
                        // Clearing the placement toggles first keeps a kill-mode tap from also
                        // placing a tool.
                        disable_buttons.disable_all_buttons();
                        button_active = true;
                        // The colour is applied to the hit object, which is this button whenever
                        // the name match refers to it.
                        hit.gameObject.GetComponent<SpriteRenderer>().color = Color.black;

                    }
                   
                }
            }
        }
    }
}
