/*
 * An ejected shell casing, destroyed when a restart begins or 0.4 s after it comes to rest against
 * another casing.
 */
using UnityEngine;

public class Gat_ShellCasing : MonoBehaviour {

	private bool GameRestarting;
	
	void Start () {

	}

	void Update () {

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		if (GameRestarting) {
			Destroy (this.gameObject);
		}
	}

	void OnCollisionStay2D(Collision2D coll){
		if(coll.gameObject.tag == "Shellcasings"){
			Vector2 vel = this.gameObject.GetComponent<Rigidbody2D>().velocity;
			if(Mathf.Abs(vel.x) < 0.1f){
				if(Mathf.Abs(this.gameObject.GetComponent<Rigidbody2D>().velocity.y) < 0.1f){
					// Both velocity components must be below 0.1; contact with that casing is then
					// dropped for the 0.4 s left before destruction.
					Physics2D.IgnoreCollision(this.gameObject.GetComponent<PolygonCollider2D>(), coll.collider);
					Destroy (this.gameObject, 0.4f);
				}}}}}
