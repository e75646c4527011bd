/*
 * Lets the player place one copy of the target prefab by switching on this button's UI Toggle and
 * then clicking in the world. Each frame, the toggle's state is copied into button_active. On a
 * left-button press, the click is mapped to a 2D world point. If a collider there is not tagged
 * "ground" or "Buttons", target is spawned at that point and the toggle is switched off, so each
 * activation places one fence.
 */
using UnityEngine;


//Turns on the fence button
public class Button_fence : MonoBehaviour {

    public bool button_active;
    public GameObject target;

	// Use this for initialization
	void Start () {
        button_active = false;
    }
	
	// Update is called once per frame
	void Update () {
        // The Toggle is the source of truth: any value written to button_active is overwritten
        // here next frame unless the toggle is changed too.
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
        // Only the collider under the click is checked, so clicking empty space returns null and
        // spawns nothing even while active.
        Collider2D hit = Physics2D.OverlapPoint(touchPos);
        

        if (hit != null)
        {
            if (phase == "began")
            {
                if (button_active == true && hit.gameObject.tag!= "ground" && hit.gameObject.tag != "Buttons")
                {
                    GameObject overlayGO = Instantiate(target, new Vector3(touchPos.x, touchPos.y, 0f), Quaternion.identity) as GameObject;
                    
                    overlayGO.SetActive(true);
                    button_active = false;
                    gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
                }
            }
        }
    }
}
