/*
 * Lets the player drop one mine, taken from the target prefab, by turning this button's UI Toggle
 * on and clicking in the scene. Each Update copies the toggle state into button_active and sends
 * left-button presses and releases to CheckTouch. On a press, the cursor is mapped to a world
 * point and the collider there is found. If that collider is not tagged "ground" or "Buttons", a
 * mine is instantiated at z 0 and the toggle is switched off.
 */
using UnityEngine;


public class Button_mine : MonoBehaviour {

    public bool button_active;
    public GameObject target;

    private Button_Disable_all_buttons disable_buttons;
    private Sprite[] ButtonSpriteOff;
    private Sprite[] ButtonSpriteOn;



    // Use this for initialization
    void Start () {
        button_active = false;
    }
    
    // Update is called once per frame
    void Update () {

        if (button_active == false)
        {
        }

        // This assignment runs every frame before input is handled, so a click is judged against
        // the toggle's current state.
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
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        // With no collider at the point, nothing happens, even while active.
        Collider2D hit = Physics2D.OverlapPoint(touchPos);


        if (hit != null)
        {
            if (phase == "began")
            {
                // All three conditions are needed: the button must be on, and the target must be
                // neither the ground nor a UI button collider.
                if (button_active == true && hit.gameObject.tag != "ground" && hit.gameObject.tag != "Buttons")
                {
                    GameObject overlayGO = Instantiate(target, new Vector3(touchPos.x, touchPos.y, 0f), Quaternion.identity) as GameObject;
                    overlayGO.SetActive(true);
                    button_active = false;
                    // Switching the Toggle off ends placement after a single mine; button_active
                    // alone would be restored from the toggle next frame.
                    gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
                }
            }
        }
    }
}
