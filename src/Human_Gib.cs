/*
 * A flung body piece: on start it gets a random leftward velocity and a spin, it plays a squish on
 * its first ground hit and fades once resting. It is destroyed when fully transparent, when it is
 * below y -50 during a collision, or at restart.
 */
using UnityEngine;

public class Human_Gib : MonoBehaviour {
	
	public AudioClip squish_sound;

	private float max_force;
	private float min_force;

	private bool GameRestarting;

	private GameObject audio_source;
	private bool Play_once;

	void Start () {
	
		Play_once = true;
		audio_source = GameObject.Find("Audio Source");

		GameRestarting = false;

		// Both bounds are negative, so the throw is always to the left.
		float throwing_force_of_gibs = Random.Range (-10, -70);
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (throwing_force_of_gibs, 0);
		gameObject.GetComponent<Rigidbody2D> ().AddForce(transform.up);

		// The torque range is 0 to 0 unless StartGibForce runs before Start; Start runs on the
		// first frame after creation, so a caller can set it right after Instantiate.
		float rot = Random.Range (min_force, max_force);
		gameObject.GetComponent<Rigidbody2D> ().AddTorque (-rot);
	}

	void Update () {

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		if (GameRestarting) {
			Destroy(this.gameObject);
		}
	}

	void OnCollisionEnter2D(Collision2D coll){

		// Play_once limits the squish to the first ground contact.
		if (coll.gameObject.tag == "ground" && Play_once == true) {
			audio_source.GetComponent<AudioSource>().PlayOneShot(squish_sound);
			Play_once = false;
		
		}
		//disappear if below floor
		if (this.gameObject.transform.position.y < -50) {
			Destroy (this.gameObject, 0);
		}
	}

	void OnCollisionStay2D(Collision2D coll){
		
		Vector2 vel = gameObject.GetComponent<Rigidbody2D>().velocity;
		if(Mathf.Abs(vel.x) < 0.1f){
			if(Mathf.Abs(gameObject.GetComponent<Rigidbody2D>().velocity.y) < 0.1f){
				float alpha = gameObject.GetComponent<SpriteRenderer>().color.a;
				// Loses 0.005 alpha per physics step of resting contact, so from full alpha it
				// takes about 200 steps to vanish.
				if(alpha > 0){
					gameObject.GetComponent<SpriteRenderer>().color = new Color(gameObject.GetComponent<SpriteRenderer>().color.r, gameObject.GetComponent<SpriteRenderer>().color.g, gameObject.GetComponent<SpriteRenderer>().color.b, alpha-0.005f);
				}
				if(alpha <= 0){Destroy (this.gameObject, 0);}
				
				// Once resting, stops colliding with the touched gib through whichever box,
				// polygon or circle collider this piece has, checked in that order.
				if(coll.gameObject.tag == "Gibs"){
					
					BoxCollider2D collider = gameObject.GetComponent<BoxCollider2D>();
					if(collider != null){
						Physics2D.IgnoreCollision(gameObject.GetComponent<BoxCollider2D>(), coll.collider);
					}else{
						PolygonCollider2D collider2 = gameObject.GetComponent<PolygonCollider2D>();
						if(collider2 != null){
							Physics2D.IgnoreCollision(gameObject.GetComponent<PolygonCollider2D>(), coll.collider);
						}else{
							
							CircleCollider2D collider3 = gameObject.GetComponent<CircleCollider2D>();
							if(collider3 != null){
								Physics2D.IgnoreCollision(gameObject.GetComponent<CircleCollider2D>(), coll.collider);
							}
						}
					}
				}
			}
		}
	}

	public void StartGibForce(float min, float max){
		max_force = max;
		min_force = min;
	}
}
