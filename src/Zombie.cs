using UnityEngine;

/// <summary>
/// Walks along x at moveSpeed, turns at obstacles, can be launched and shielded, is killed into its
/// gibs, and is saved at the church.
/// </summary>
public class Zombie : MonoBehaviour {

    public float moveSpeed;
    public bool on_ground;
    public bool EnabledShield;
    public bool mainmenu;
    public GameObject forcefield;

    private float walk_speed;
    private float direction;
    private bool dead;
    private bool GameRestarting;
    private bool MainGamePaused;
    private Misc_Score score;

    // Use this for initialization
    void Start () {
        walk_speed = moveSpeed;
        direction = 1f;
        // The main menu has no MainGameObj and no Score.
        if (!mainmenu) {
            score = GameObject.Find("Score").GetComponent<Misc_Score>();
        }
    }

    // Update is called once per frame
    void Update () {
        if (!mainmenu) {
            GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
            MainGamePaused = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGamePaused();
            if (GameRestarting) {
                Destroy(gameObject);
            }
        }
    }

    void FixedUpdate () {
        // Only x is driven; the y velocity stays with gravity and jumps. A paused zombie stands.
        Rigidbody2D body = GetComponent<Rigidbody2D>();
        float speed = MainGamePaused ? 0f : direction * moveSpeed;
        body.velocity = new Vector2(speed, body.velocity.y);
    }

    public void WakeZombie() {
        GetComponent<Animator>().SetBool("rising", true);
    }

    private void OnCollisionEnter2D(Collision2D coll) {
        if (coll.gameObject.tag == "ground") {
            // Landing ends a jump's speed.
            on_ground = true;
            moveSpeed = walk_speed;
        } else if (coll.gameObject.tag == "Obstacle") {
            direction = -direction;
        } else {
            // Other zombies, gibs, casings and tools do not stop it.
            Physics2D.IgnoreCollision(GetComponent<BoxCollider2D>(), coll.collider);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll) {
        // The church saves it.
        if (coll.tag == "Finish" && !dead) {
            dead = true;
            score.number_of_saved_zombies++;
            score.score++;
            Destroy(gameObject);
        }
    }

    public void AddJumpForce(float x, float y) {
        on_ground = false;
        GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y), ForceMode2D.Impulse);
    }

    public void TurnOnShield() {
        EnabledShield = true;
        forcefield.SetActive(true);
    }

    /// <summary>
    /// Throws copies of its inactive gib children and counts it dead; a second call, such as a
    /// mine's second blast in the same step, does nothing.
    /// </summary>
    public void kill_zombie(GameObject zombie, float delay, float min, float max) {
        if (dead) {
            return;
        }
        dead = true;
        foreach (Transform child in zombie.transform) {
            if (child.GetComponent<Zombie_Gib>() != null) {
                float xdiff = Random.Range(-0.5f, 0.5f);
                float ydiff = Random.Range(-0.5f, 0.5f);
                var pos = new Vector3(child.position.x + xdiff, child.position.y + ydiff, 0);
                GameObject zombie_gib = Instantiate(child.gameObject, pos, Quaternion.identity) as GameObject;
                zombie_gib.SetActive(true);
                zombie_gib.GetComponent<Zombie_Gib>().StartGibForce(min, max);
            }
        }
        if (!mainmenu) {
            score.number_of_dead_zombies++;
        }
        Destroy(zombie, delay);
    }
}
