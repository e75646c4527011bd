/*
 * Spawns the forcefield-pad prefab held in target where the player clicks, provided this button's
 * UI Toggle is on. The toggle is polled every frame into button_active. A left-button press is
 * converted from screen to world space and tested against 2D colliders. Clicks on "ground", on
 * "Buttons", or on empty space place nothing. A successful placement switches the toggle off, so
 * each activation allows exactly one pad.
 */
using UnityEngine;


//Turns on the forcefieldpad button
public class Button_forcefield : MonoBehaviour {

    public bool button_active;
    public GameObject target;

    // Use this for initialization
    void Start()
    {
        button_active = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors the toggle state every frame.
        button_active = gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn;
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
        // The screen position is projected through the main camera; the world z is later discarded
        // and replaced by 0.
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPos);


        if (hit != null)
        {
            if (phase == "began")
            {
                // Excluding the "Buttons" tag keeps the press that turns on a UI button from also
                // spawning a pad beneath it.
                if (button_active == true && hit.gameObject.tag != "ground" && hit.gameObject.tag != "Buttons")
                {
                    GameObject overlayGO = Instantiate(target, new Vector3(touchPos.x, touchPos.y, 0f), Quaternion.identity) as GameObject;
                    overlayGO.SetActive(true);
                    button_active = false;
                    // Clearing the Toggle is required; clearing only button_active would be undone
                    // by the next Update.
                    gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
                }
            }
        }
    }
}
