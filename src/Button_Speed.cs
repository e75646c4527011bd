/*
 * Several of these buttons share Time.timeScale: each frame every one reads its Toggle, applies
 * its speed if on and swaps its sprite, so if more than one toggle is on, the last to update sets
 * the speed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speed toggle; the object named "BuNormalSpeed" is the default and is switched back on during a
/// restart, all others off. While its toggle is on, the game runs at its speed.
/// </summary>
public class Button_Speed : MonoBehaviour {
	
	public bool button_active;
	public float speed;
	
	public GameObject sprite_off;
	public GameObject sprite_on;
	
	private GameObject audio_source;
	public AudioClip click;

	private bool GameRestarting;

	void Start(){
		button_active = false;
		audio_source = GameObject.Find("Audio Source");
	}
	
	void Update () {

		// Read before the restart block, so the isOn changes made there show up only in the next
		// frame's read.
		button_active = gameObject.GetComponent<Toggle> ().isOn;

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		if (GameRestarting) {
			if(this.name == "BuNormalSpeed"){
				this.gameObject.GetComponent<Toggle>().isOn = true;
			}else{
				this.gameObject.GetComponent<Toggle>().isOn = false;
			}
		}

		// Turning the toggle off does not reset timeScale; the value stays until another speed
		// button applies its own.
		if (button_active == true){ Time.timeScale = speed; }
		
		if (button_active == true){	gameObject.GetComponent<Image>().sprite = sprite_on.GetComponent<SpriteRenderer>().sprite;}
		else { gameObject.GetComponent<Image>().sprite = sprite_off.GetComponent<SpriteRenderer>().sprite; }
		
		if ( Input.GetMouseButtonDown(0) )
		{
			CheckTouch(Input.mousePosition, "began", button_active);
		}
		if ( Input.GetMouseButtonUp(0) )
		{
		}
	}
	
	private void CheckTouch( Vector3 pos, string phase, bool button_active){
		Vector3 wp = Camera.main.ScreenToWorldPoint( pos );
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D[] hit = Physics2D.OverlapPointAll (touchPos);
		if (hit != null) {
			if( phase == "began" ){
				if(button_active == true){ button_active = false; }else { button_active = true; }
			}
		}
	}

	/// <summary>
	/// Plays the click only when the toggle is on, so switching it off is silent.
	/// </summary>
	public void PlayClick(){
		
		if (this.gameObject.GetComponent<Toggle> ().isOn) {
			audio_source.GetComponent<AudioSource>().PlayOneShot(click);
		}
	}
	
}
