/*
 * An on/off sprite button whose state lives in button_active instead of a UI Toggle. Start loads
 * the off and on sprite sets from Resources. A mouse release over an object with this button's
 * name flips the state and shows sprite 0 of the matching set. Update re-applies the off sprite
 * every frame while the state is off. A press while on only writes a debug log line.
 */
using UnityEngine;

public class Button_pause : MonoBehaviour {

    public bool button_active;
    public GameObject target;

    private Button_Disable_all_buttons disable_buttons;
    private Sprite[] ButtonSpriteOff;
    private Sprite[] ButtonSpriteOn;



    // Use this for initialization
    void Start()
    {
        button_active = false;

        // Resources.LoadAll returns every sprite under the given path inside a Resources folder;
        // both arrays must be non-empty, since index 0 is used unguarded.
        ButtonSpriteOff = Resources.LoadAll<Sprite>("buttons/button_pause_off");
        ButtonSpriteOn = Resources.LoadAll<Sprite>("buttons/button_pause_on");
    }

    // Update is called once per frame
    void Update()
    {
        // Because this runs each frame, any sprite change made elsewhere while the button is off
        // is replaced by the off sprite.
        if (button_active == false)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = ButtonSpriteOff[0];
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
                    Debug.Log("Tesdt");
                }
            }

            else if (phase == "ended")
            {
                // Names are compared, not references, so any object sharing this button's name
                // also flips it.
                if (hit.gameObject.name == gameObject.name)
                {
                    if (button_active == true)
                    {
                        button_active = false;
                        gameObject.GetComponent<SpriteRenderer>().sprite = ButtonSpriteOff[0];
                    }
                    else if (button_active == false)
                    {
                        // Unlike Button_kill_all, turning this on does not clear the placement
                        // toggles.
                        button_active = true;
                        gameObject.GetComponent<SpriteRenderer>().sprite = ButtonSpriteOn[0];

                    }

                }
            }
        }
    }
}
