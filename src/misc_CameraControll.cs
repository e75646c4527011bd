/*
 * Scrolls the camera sideways as one finger drags across the screen, keeping its x between two
 * boundary objects, and puts it back at its starting position while the main game reports a
 * restart. Pause, restart and tool-toggle state are read again from named scene objects every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class misc_CameraControll : MonoBehaviour {

    public GameObject map_bounderies_start;
    public GameObject map_bounderies_end;
    public int scroll_speed;
    private bool MainGamePaused;
    private bool GameRestarting;
    private Vector3 startPos;
    private GameObject player_tools;
    private bool tools_on;

    void Start(){

        // Recorded once, so a restart returns the camera to where it stood when the scene began.
        startPos = gameObject.transform.position;
        tools_on = false;
    }

    void Update () {

        MainGamePaused = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGamePaused();
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        player_tools = GameObject.Find("PlayerTools");

        // With no PlayerTools object present, tools_on keeps its last value, which starts as
        // false.
        if (player_tools != null){
            tools_on = player_tools.GetComponent<ToggleGroup>().AnyTogglesOn();
        }

        if (GameRestarting){
            gameObject.transform.position = startPos;
        }

        float speed = scroll_speed;
        float min = map_bounderies_start.GetComponent<Transform>().position.x;
        float max = map_bounderies_end.GetComponent<Transform>().position.x;

        if (Input.touchCount > 0){
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved){
                Vector2 delta = Input.GetTouch(0).deltaPosition;
                // The minus sign moves the view with the finger: delta.x 10, speed 2 and deltaTime
                // 0.02 move the camera by -0.4 units.
                transform.Translate(-delta.x * speed * Time.deltaTime, 0, 0);
                Vector3 axisPosition = transform.position;
                // Clamping after the move makes a fast drag past a boundary stop exactly on it.
                axisPosition.x = Mathf.Clamp(axisPosition.x, min, max);
                transform.position = axisPosition;
            }
        }

    }

    /// <summary>
    /// Turns a screen position into a world point and looks for a collider under it; only "began"
    /// or "ended" reach a branch.
    /// </summary>
    void CheckTouch(Vector3 pos, string phase) {

        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);

        Collider2D col = Physics2D.OverlapPoint (touchPos);
        //OverlapPoint
        if (col != null){
            if (phase == "began"){
                if (!MainGamePaused && col.gameObject.tag == "Background_top" && !tools_on){ //if main game object is NOT paused, and if the surface touched is the top surface
                }
            }else if (phase == "ended"){
            }
        }
    }
}
