/*
 * A fired bullet that fades out over fade_duration seconds and destroys itself once fully
 * transparent, on entering a zombie force field or an enemy, or when a restart begins. Every
 * destruction goes through DestroyBullet, which lowers the owning Gat_gun's bullets_alive so the
 * gun may fire again.
 */
using UnityEngine;

public class Gat_Bullet : MonoBehaviour {

	public GameObject mothergun;
	float minimum = 0.0f;
	float maximum = 1.0f;
	public float fade_duration = 1.0f;
	float startTime;
	
	private bool GameRestarting;

	void Start () {
		startTime = Time.time;
	}
	
	void Update () {

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		if (GameRestarting) {
			DestroyBullet ();
			return;
		}

		if (this.gameObject.activeSelf) {
			// With fade_duration 1, at 0.5 s SmoothStep gives 0.5 and alpha is 0.5; SmoothStep
			// clamps t, so from t = 1 it returns exactly 1 and the bullet ends.
			float t = (Time.time - startTime) / fade_duration;
			this.gameObject.GetComponent<SpriteRenderer> ().color = new Color (this.gameObject.GetComponent<SpriteRenderer> ().color.r, this.gameObject.GetComponent<SpriteRenderer> ().color.g, this.gameObject.GetComponent<SpriteRenderer> ().color.b, 1.0f - Mathf.SmoothStep (minimum, maximum, t));
			if (Mathf.SmoothStep (minimum, maximum, t) == maximum) {
				DestroyBullet ();
			}
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.tag == "zombie_forcefield") {
			DestroyBullet ();
		}
		if (coll.tag == "Enemy"){
			coll.GetComponent<Zombie>().kill_zombie(coll.gameObject, 0, 650, 800);
			DestroyBullet ();
		}		
	}

	void DestroyBullet(){
		Destroy (this.gameObject, 0.0f);
		mothergun.GetComponent<Gat_gun>().bullets_alive--;
	}

}
