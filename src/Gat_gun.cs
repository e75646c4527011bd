/*
 * A gatling turret that fires at enemies reported by its Gat_RangeArea, optionally after rising
 * out of the ground. Update polls the restart and pause flags from "MainGameObj", revives the gun
 * on restart and sets firing from the range area. FixedUpdate then schedules CreateBulletAndCase
 * while the rise is done, the gun is alive and firing and the live-bullet count is under the cap,
 * and it drives the shooting animation and looping sound. An enemy or force field touching the gun
 * hides it, spawns three gibs and plays the dying clip.
 */
using UnityEngine;

public class Gat_gun : MonoBehaviour {
	
	private bool firing;	

	public GameObject RangeArea;
	public GameObject Bullet;
	public GameObject ShellCasing;
	public GameObject BarrelEnd;
	/// <summary>
	/// Raised here for each bullet and lowered by each Gat_Bullet as it is destroyed; no new bullet
	/// is made while it equals max_bullets.
	/// </summary>
	public int bullets_alive;
	public int max_bullets;
	public AudioSource gat_sound_source;
	public AudioClip gat_shooting;
	public AudioClip gat_dying;
	public AudioClip rising_sound;
	public bool reverse_direction_bullet;
	private bool gun_alive;
	private bool GameRestarting;
	private bool MainGamePaused;

	public GameObject mini_gun_gib_1;
	public GameObject mini_gun_gib_2;
	public GameObject mini_gun_gib_3;

	public bool rising_animation;
	/// <summary>
	/// The rise starts once enemies entering the range area reach this value minus the dead-zombie
	/// count read from "Score"; e.g. 5 with 2 dead starts at 3 entries.
	/// </summary>
	public int start_after_nr_zombies;
	
	void Start () {
		MainGamePaused = false;
		GameRestarting = false;
		firing = false;
		gun_alive = true;
		// Without a rise, the animator starts in the done state, so FixedUpdate may fire at once.
		if (rising_animation) {
			this.GetComponent<Animator> ().SetBool ("rising_anim_on", true);
		} else {
			this.GetComponent<Animator> ().SetBool ("rising_anim_done", true);
		}
	}

	void Update () {

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		MainGamePaused = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGamePaused ();

		if (MainGamePaused == true) {
			gat_sound_source.GetComponent<AudioSource>().Stop();
		}

		// A restart revives a dead gun and, for a rising gun, returns the animator and the "Dirt"
		// object to the state before the rise.
		if (GameRestarting) {
			firing = false;
			gat_sound_source.GetComponent<AudioSource>().Stop();
			this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
			this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
			gun_alive = true;
			if (rising_animation) {
				this.GetComponent<Animator> ().SetBool ("rising_anim_done", false);
				this.GetComponent<Animator> ().SetBool ("rising_anim_start", false);
				this.GetComponent<Animator> ().SetBool ("rising_anim_on", true);
				GameObject.Find("Dirt").GetComponent<Animator>().SetBool("play_animation", false);
			}
		}


		if (GameRestarting == false) {

			if (RangeArea.GetComponent<Gat_RangeArea> ().TargetInRange ()) {

				// Until the rise finishes, an enemy in range only counts toward starting it;
				// firing is set only after rising_anim_done is true.
				if (rising_animation && this.GetComponent<Animator> ().GetBool ("rising_anim_done") != true) {

					int number_of_grave = GameObject.Find ("Score").GetComponent<Misc_Score> ().number_of_dead_zombies;
					if (this.GetComponent<Animator> ().GetBool ("rising_anim_start") != true && RangeArea.GetComponent<Gat_RangeArea> ().number_of_enemies_past >= start_after_nr_zombies - number_of_grave) {
						// Re-invoked every frame until the rise starts; StartAnimation cancels the
						// rest once it runs.
						Invoke ("StartAnimation", 2.0f);
					}
				} else {
					firing = true;
				}
			} else if (!RangeArea.GetComponent<Gat_RangeArea> ().TargetInRange ()) {
				firing = false;
			}
		}
		AnimatorStateInfo stateInfo = this.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0);	
		// Marks the rise done once the "gatling_rising" state has played past one full cycle with
		// no transition running; this is what allows firing.
		if (stateInfo.IsName ("gatling_rising")) {
			if(this.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f && !this.GetComponent<Animator>().IsInTransition(0)){
				this.GetComponent<Animator>().SetBool("rising_anim_done", true);
			}
		}
	}

	void FixedUpdate(){
		
		// Checked every physics step; Invoke queues a bullet 0.1 s later, and the queued calls
		// collapse into one when CreateBulletAndCase cancels the rest.
		if (this.GetComponent<Animator>().GetBool("rising_anim_done") == true && gun_alive == true && firing && MainGamePaused == false && bullets_alive != max_bullets) {		
			Invoke ("CreateBulletAndCase", 0.1f);
		}

		// in_range follows firing only while the gun lives and the game runs; a dead gun's
		// animator is held at false.
		if (gun_alive == true && MainGamePaused == false) {
			this.GetComponent<Animator> ().SetBool ("in_range", firing);
			if (firing) {
				if (!gat_sound_source.isPlaying) {
					gat_sound_source.GetComponent<AudioSource> ().clip = gat_shooting;
					gat_sound_source.GetComponent<AudioSource> ().loop = true; 
					gat_sound_source.GetComponent<AudioSource> ().Play ();
				}
			} else {
				gat_sound_source.GetComponent<AudioSource> ().Stop ();
			}
		} else {
			this.GetComponent<Animator>().SetBool("in_range", false);
		}
	}
	
	void OnTriggerEnter2D(Collider2D coll){
		// The gun is hidden and its collider disabled rather than destroyed, so a restart can
		// bring it back.
		if (coll.tag == "Enemy" || coll.tag == "zombie_forcefield") {
			firing = false;
			this.gameObject.GetComponent<SpriteRenderer>().enabled = false;
			this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gun_alive = false;
			float min = 800f;
			float max = 900f;
			SpawnGib(mini_gun_gib_1, min, max);
			SpawnGib(mini_gun_gib_2, min, max);
			SpawnGib(mini_gun_gib_3, min, max);
			gat_sound_source.GetComponent<AudioSource>().Stop();
			gat_sound_source.GetComponent<AudioSource> ().clip = gat_dying;	
			gat_sound_source.GetComponent<AudioSource> ().loop = false; 	
			gat_sound_source.GetComponent<AudioSource> ().Play ();
		}
	}
		
	public void SpawnGib(GameObject targetGib, float min = 0, float max = 0){
		
		// Gibs start within 0.5 of the template object's own position, not the gun's; min and max
		// are passed on to Zombie_Gib.
		float xdiff = Random.Range (-0.5f, 0.5f);
		float ydiff = Random.Range (-0.5f, 0.5f);
		
		var pos = new Vector3 (targetGib.transform.position.x + xdiff, targetGib.transform.position.y + ydiff, 0);
		GameObject zombie_gib = Instantiate (targetGib, pos, Quaternion.identity) as GameObject;
		zombie_gib.SetActive (true);
		
		zombie_gib.GetComponent<Zombie_Gib> ().StartGibForce (min, max);		
	}

	/// <summary>
	/// Starts the dirt and rise animations and the rise sound; once rising_anim_start is set,
	/// Update stops queuing further calls.
	/// </summary>
	void StartAnimation(){
		GameObject.Find ("Dirt").GetComponent<Animator> ().SetBool ("play_animation", true);
		this.GetComponent<Animator> ().SetBool ("rising_anim_start", true);
		GameObject.Find("Audio Source").GetComponent<AudioSource>().PlayOneShot(rising_sound);
		CancelInvoke ("StartAnimation");
	}

	void CreateBulletAndCase(){
		// The conditions are checked again because they may have changed during the 0.1 s delay.
		if (gun_alive == true && firing && MainGamePaused == false && bullets_alive != max_bullets) {
			// Bullets leave from the barrel end or up to 0.5 below it, moving 80 units per second
			// to the left, or to the right when reverse_direction_bullet is set.
			float randomSize = Random.Range (-0.5f, 0f);	
			GameObject bullet = Instantiate (Bullet, new Vector3 (BarrelEnd.transform.position.x, BarrelEnd.transform.position.y + randomSize, BarrelEnd.transform.position.z), Quaternion.identity) as GameObject; 
			bullet.SetActive (true);
			if(!reverse_direction_bullet){
				bullet.GetComponent<Rigidbody2D> ().velocity = new Vector2 (-80, 0); 
			}else{
				bullet.GetComponent<Rigidbody2D> ().velocity = new Vector2 (80, 0); 
			}
			bullets_alive++;	
			
			// The casing clones the template at the template's own position and is turned 90
			// degrees.
			GameObject shell = Instantiate (ShellCasing, new Vector3 (ShellCasing.transform.position.x, ShellCasing.transform.position.y, ShellCasing.transform.position.z), Quaternion.identity) as GameObject;
			shell.transform.Rotate(new Vector3(0,0,90));
			shell.SetActive (true);
			// The integer Random.Range excludes its upper bound, so each casing velocity component
			// is a whole number from -1 to 9.
			float x_shell_velocity = Random.Range (-1, 10);
			float y_shell_velocity = Random.Range (-1, 10);
			shell.GetComponent<Rigidbody2D> ().velocity = new Vector2 (x_shell_velocity, y_shell_velocity);
			
		}
		// Cancels every other queued call, so several schedules from one 0.1 s window make a
		// single bullet.
		CancelInvoke ("CreateBulletAndCase");
	}
}
