/*
 * Spawns copies of target on a repeating timer until max_zombies have been made, counting them in
 * number_of_spawned_zombies. In the main menu the timer starts in Start. In a mission it is
 * started by the restart window of Misc_MainGameText, and the number of zombies still alive is
 * shown on a label. Spawns are placed at the spawner, or at a random x across SpawnZone's box when
 * random_pos is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Misc_SpawnZombies : MonoBehaviour
{
    public GameObject target;
    public int max_zombies;
    public float spawn_delay;
    public bool active;
    bool MainGamePaused;
    public int number_of_spawned_zombies;

    GameObject ZombieAliveText;
    bool GameRestarting;
    GameObject ScoreObject;

    public GameObject SpawnZone;
    public bool mainmenu;
    public bool random_pos;
    public bool ignore_barrel;
    
    void Start()
    {
        MainGamePaused = false;
        if (mainmenu == true)
        {
            // Menu spawning starts after two seconds and repeats every spawn_delay seconds.
            // MainGamePaused stays false here because Update never polls in menu mode.
            InvokeRepeating("SpawnObject", 2.0f, spawn_delay);
        }
        ZombieAliveText = GameObject.Find("ZombieAliveText");
        ScoreObject = GameObject.Find("Score");
    }

    void Update()
    {
        if (mainmenu == false) {
            MainGamePaused = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGamePaused();
            GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
            // The restart flag stays true for a full second, so this cancels and reschedules on
            // every frame of that window. The first spawn comes two seconds after the last of
            // those frames, with the count back at 0.
            if(GameRestarting) {
                CancelInvoke("SpawnObject");
                number_of_spawned_zombies = 0;
                InvokeRepeating("SpawnObject", 2.0f, spawn_delay);
            }
            if(SpawnZone.GetComponent<Misc_Spawner_Zone>().active == true && active == true)
            {
            }

            // Only dead zombies are subtracted here, not saved ones.
            int zombies_alive = number_of_spawned_zombies - ScoreObject.GetComponent<Misc_Score>().number_of_dead_zombies;
            ZombieAliveText.GetComponent<Text>().text = "" + zombies_alive;
        }
    }

    void SpawnObject()
    {
        // A paused tick is skipped without cancelling the timer, so spawning resumes on the next
        // tick after unpausing.
        if (MainGamePaused == false)
        {
            if (number_of_spawned_zombies < max_zombies)
            {
                Vector3 position = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z);

                if (random_pos == true)
                {
                    Vector2 boxsize;
                    float randomx;
                    boxsize = SpawnZone.GetComponent<BoxCollider2D>().size;
                    // The offset spans the collider's width, centred on the zone's x, so a width
                    // of 4 gives -2 to 2. The y and z values stay those of the spawner.
                    randomx = Random.Range(-(boxsize.x) / 2, SpawnZone.GetComponent<BoxCollider2D>().size.x / 2);
                    position.x = SpawnZone.transform.position.x + randomx;

                }
                GameObject TheZombie;

                TheZombie = Instantiate(target, new Vector3(position.x, position.y, position.z), Quaternion.identity) as GameObject;
                // WakeZombie is called on every new copy right after it is created.
                TheZombie.GetComponent<Zombie>().WakeZombie();
                number_of_spawned_zombies = number_of_spawned_zombies + 1;

            }
            else
            {
                // Reaching max_zombies stops the timer, and only a restart starts it again.
                CancelInvoke("SpawnObject");
            }
        }

    }



}
