/*
 * Moves a cloud sprite at a random speed in the direction of its rotation. When it reaches a
 * "Cloud_end" trigger, it wraps back to the x of "Cloud_start". In the game scene it polls the
 * main game object each frame, stopping while paused and snapping back to its start position
 * during a restart. With MainMenu set it never polls, so both flags stay false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Misc_Cloud : MonoBehaviour {

    public bool MainMenu;
    float speed;

    Transform myTrans;
    /// <summary>
    /// The position is tracked here and then written to the transform, so any teleport must be
    /// followed by restart to bring this value back in step.
    /// </summary>
    Vector3 myPos;
    float angle;
    Vector3 startPos;
    bool MainGamePaused;
    bool gamerestarting;


    void Start() {
        restart();
        startPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        MainGamePaused = false;
        gamerestarting = false;
    }

    void Update() {
        if (!MainMenu) {
            MainGamePaused = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGamePaused();
            gamerestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();

        }
        if(gamerestarting) {
            transform.position = startPos;
            restart();
        }
    }

    void FixedUpdate() {
        if (!MainGamePaused) {
            // The angle is the length of the Euler angle vector, converted to radians. A sprite
            // rotated only 90 degrees about z moves straight up, and one with no rotation moves
            // right.
            angle = myTrans.eulerAngles.magnitude * Mathf.Deg2Rad;
            myPos.x += Mathf.Cos(angle) * speed * Time.deltaTime;
            myPos.y += Mathf.Sin(angle) * speed * Time.deltaTime;
            myTrans.position = myPos;
        }
    }

    public void restart() {
        myTrans = transform;
        myPos = myTrans.position;
        // Picks a new speed of 0.3 to 2 units per second each time the cloud wraps or restarts.
        speed = Random.Range(0.3f, 2f);

    }

    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.name == "Cloud_end") {
            GameObject temp = GameObject.Find("Cloud_start");
            transform.position = new Vector3(temp.transform.position.x, transform.position.y, transform.position.z);
            restart();
        }
    }
}
