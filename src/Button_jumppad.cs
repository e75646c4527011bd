/*
 * Puts a jumppad from the target prefab at the clicked world position when this button's UI Toggle
 * is on. Update mirrors the toggle into button_active and forwards left-button presses and
 * releases to CheckTouch. Only the press phase acts: it hit-tests the world point and rejects
 * colliders tagged "ground" or "Buttons". On success it instantiates target at z 0, activates it,
 * and switches the toggle off, ending placement mode after one pad.
 */
using UnityEngine;


//Turns on the jumppad button
public class Button_jumppad : MonoBehaviour {

    public bool button_active;
    public GameObject target;

    private Button_Disable_all_buttons disable_buttons;

    // Use this for initialization
    void Start()
    {
        button_active = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Reading isOn here also picks up the toggle being cleared externally by
        // disable_all_buttons, which sets isOn to false on all four placement buttons.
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
        Collider2D hit = Physics2D.OverlapPoint(touchPos);


        if (hit != null)
        {
            if (phase == "began")
            {
                // A collider must be present under the cursor, so the pad can only be dropped over
                // some object other than ground or buttons.
                if (button_active == true && hit.gameObject.tag != "ground" && hit.gameObject.tag != "Buttons")
                {
                    GameObject overlayGO = Instantiate(target, new Vector3(touchPos.x, touchPos.y, 0f), Quaternion.identity) as GameObject;
                    // SetActive(true) makes the clone active even if the target prefab asset is
                    // saved inactive.
                    overlayGO.SetActive(true);
                    button_active = false;
                    gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
                }
            }
        }
    }
}
