/*
 * When an object tagged "Enemy" enters this human's trigger, it scatters gib copies of target_1
 * around target_1's position. It also plays one of three scream clips through the shared "Audio
 * Source". Each copy is activated and given a force range through Human_Gib.StartGibForce.
 */
using UnityEngine;

public class Misc_HumanGibsSpawner : MonoBehaviour {

	public bool startAwake;

    public GameObject target_1;
    Vector2 velocity;
    bool MainGamePaused;
    bool MainGameRestart;
    GameObject audio_source;
    public AudioClip scream_1;
    public AudioClip scream_2;
    public AudioClip scream_3;

    // Use this for initialization
    void Start() {
        audio_source = GameObject.Find("Audio Source");
    }

    void Awake() {

    }

    // Update is called once per frame
    void Update() {
    }

    void FixedUpdate() {
    }

    void OnTriggerEnter2D(Collider2D coll) {

        if (coll.tag == "Enemy") {
            // Passes -200 and 600 as the force range for every gib.
            kill_zombie(-200f, 600f);
            // Integer Random.Range excludes its upper bound, so temp is 0, 1 or 2. Values 1 and 2
            // pick their own clips, and 0 falls through to scream_3.
            int temp = Random.Range(0, 3);
            if(temp==1) {
                audio_source.GetComponent<AudioSource>().PlayOneShot(scream_1);
            } else if(temp==2) {
                audio_source.GetComponent<AudioSource>().PlayOneShot(scream_2);
            } else {
                audio_source.GetComponent<AudioSource>().PlayOneShot(scream_3);
            }
        }
    }

    /// <summary>
    /// Spawns eleven gibs. min and max default to 0 and are passed through unchanged.
    /// </summary>
    public void kill_zombie(float min = 0, float max = 0) {
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);
        SpawnGib(target_1, min, max);

    }

    public void SpawnGib(GameObject targetGib, float min = 0, float max = 0) {
        float randomX = Random.Range(-0.5f, 0.5f);
        float randomY = Random.Range(-0.5f, 0.5f);
        // Each gib lands within 0.5 units of target_1 on x and y, at z 0.
        Vector3 spawnPos = new Vector3(targetGib.transform.position.x + randomX, targetGib.transform.position.y + randomY, 0);
        GameObject temp = Instantiate(targetGib, spawnPos, Quaternion.identity) as GameObject;
        // The copy is activated explicitly, so it is live whatever the active state of target_1.
        temp.SetActive(true);
        temp.GetComponent<Human_Gib>().StartGibForce(min, max);
    }
}
