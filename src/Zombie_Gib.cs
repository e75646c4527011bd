using UnityEngine;

public class Zombie_Gib : MonoBehaviour {

    public AudioClip squish_sound;
    private float max_force;
    private float min_force;
    private bool GameRestarting;
    private bool mainmenu;
    private GameObject audio_source;
    private bool Play_once;

	/// <summary>
	/// min_force and max_force must be set through StartGibForce before this runs; if both are
	/// still 0 the limb gets no spin.
	/// </summary>
	void Start () {

        Play_once = true;
        // Throws if no object named "Zombie(Clone)" with a Zombie component exists when the gib
        // starts.
        mainmenu = GameObject.Find("Zombie(Clone)").GetComponent<Zombie>().mainmenu;
        audio_source = GameObject.Find("Audio Source");
        GameRestarting = false;
        gameObject.GetComponent<Rigidbody2D>().AddForce(transform.up);

        //Applies torque force to the limb at a random speed dependent on the zombies attributes.
        float rand_speed = Random.Range(min_force, max_force);
        // Random.Range with int arguments excludes the upper bound, so this yields only 0 or 1, a
        // coin flip for spin direction.
        float rand_dir = Random.Range(0, 2);

        if (rand_dir == 1){
            gameObject.GetComponent<Rigidbody2D>().AddTorque(rand_speed);
        }else{
            gameObject.GetComponent<Rigidbody2D>().AddTorque(-rand_speed);
        }
	}
	
	
	void Update () {

        // On the main menu the restart flag is never read, so gibs there are removed only by
        // falling or fading.
        if (!mainmenu){
            GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        }

        //Checks if main game has been restarted
        if (GameRestarting){
            Destroy(gameObject);
            Play_once = true;
        }

        //Checks the gibs height, and removes it if it falls too far down
        if (gameObject.transform.position.y < -50){
            Destroy(gameObject, 0);
        }
	}

    //Resolves collision with the ground
    void OnCollisionEnter2D(Collision2D coll) {

        //Sound
        if (coll.gameObject.tag == "ground"){
            // Only the first ground contact plays the sound; later bounces stay silent.
            if (Play_once){
                audio_source.GetComponent<AudioSource>().PlayOneShot(squish_sound);
                Play_once = false;
            }
        }	
    }

    //when two objects are touching
    void OnCollisionStay2D(Collision2D coll) {

        //if both velocities of the gib are low
        if (Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.x) < 0.1){
            if (Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.y) < 0.1){

                // The fade steps once per physics contact frame: from alpha 1 at 0.005 per step,
                // about 200 steps until it is destroyed.
                float alpha = gameObject.GetComponent<SpriteRenderer>().color.a;
                if (alpha > 0){
                    gameObject.GetComponent<SpriteRenderer>().color = new Color(gameObject.GetComponent<SpriteRenderer>().color.r, gameObject.GetComponent<SpriteRenderer>().color.g, gameObject.GetComponent<SpriteRenderer>().color.b, alpha - 0.005f);
                }

                //if the gib is no longer visible, destroy it
                if (alpha <= 0){
                    Destroy(gameObject, 0);
                }

                //if a gib (any type) has touched this objects, ignore collision
                if (coll.gameObject.tag == "Gibs"){

                    //Boxcollider
                    if (gameObject.GetComponent<BoxCollider2D>() != null){
                        Physics2D.IgnoreCollision(gameObject.GetComponent<BoxCollider2D>(), coll.collider);
                    }else{

                        //Polygoncollider
                        if (gameObject.GetComponent<PolygonCollider2D>() != null){
                            Physics2D.IgnoreCollision(gameObject.GetComponent<PolygonCollider2D>(), coll.collider);
                        }else{

                            //Circle
                            if (gameObject.GetComponent<CircleCollider2D>() != null){
                                Physics2D.IgnoreCollision(gameObject.GetComponent<CircleCollider2D>(), coll.collider);
                            }
                        }
                    }
                }
            }
        }
    }

    //Called in Zombie.cs, initiates the force limits of this limb at its instatiation.
    public void StartGibForce(float min, float max){
        max_force = max;
        min_force = min;
    }
}
