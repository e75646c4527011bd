/*
 * A limited-stock placement button: while its Toggle is on, a left click over any 2D collider
 * clones the target object at the clicked world point, counts it against the stock and switches
 * the toggle off, so each placement needs a fresh toggle. Every frame it shows the remaining
 * count, reads the restart flag from "MainGameObj" and picks the sprite and tint. Button_snipe
 * decrements number_of_spawned_items when it removes a placed item, which gives that stock back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_SpawnTool : MonoBehaviour {
	
	public bool button_active;
	public GameObject target;
	public int max_number_of_items;
	/// <summary>
	/// Public because Button_snipe lowers it on removal; the label shows max minus this, e.g. 3 max
	/// and 1 placed reads "2x".
	/// </summary>
	public int number_of_spawned_items;
	
	public GameObject sprite_off;
	public GameObject sprite_on;
	
	private GameObject audio_source;
	public AudioClip click;

	private bool GameRestarting;

	void Start(){
		number_of_spawned_items = 0;
		button_active = false;
		audio_source = GameObject.Find("Audio Source");
	}

	void Update () { 

		this.transform.Find("number").GetComponent<Text> ().text = (max_number_of_items-number_of_spawned_items) + "x";

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		if (GameRestarting) {
			number_of_spawned_items = 0;
			button_active = false;
		}

		// The Toggle is the source of truth: button_active is re-read from isOn every frame.
		button_active = gameObject.GetComponent<Toggle> ().isOn;

		if (button_active == true){	gameObject.GetComponent<Image>().sprite = sprite_on.GetComponent<SpriteRenderer>().sprite;}
		else { gameObject.GetComponent<Image>().sprite = sprite_off.GetComponent<SpriteRenderer>().sprite; }

		// Out of stock: off sprite, red tint, and the flag cleared so CheckTouch refuses this
		// frame's click even if the toggle is still on.
		if (max_number_of_items-number_of_spawned_items == 0) { 
			gameObject.GetComponent<Image>().sprite = sprite_off.GetComponent<SpriteRenderer>().sprite; 
			gameObject.GetComponent<Image> ().color = Color.red;
			button_active = false; }
		else { gameObject.GetComponent<Image> ().color = Color.white; }

		if ( Input.GetMouseButtonDown(0) )
		{
			CheckTouch(Input.mousePosition, "began");
		}
		if ( Input.GetMouseButtonUp(0) )
		{

		}
	
	}

	private void CheckTouch( Vector3 pos, string phase){
		Vector3 wp = Camera.main.ScreenToWorldPoint( pos );
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint (touchPos);
		if (hit != null) {
			// The click only has to land on some collider, not necessarily this button's;
			// GameRestarting is this frame's value from Update.
			if( phase == "began" && button_active == true && GameRestarting == false && number_of_spawned_items < max_number_of_items){
				GameObject tool = Instantiate(target, new Vector3(touchPos.x, touchPos.y, 0), Quaternion.identity) as GameObject;
				number_of_spawned_items ++;
				tool.SetActive(true);
				button_active = false;
				// Clearing isOn makes the next Update read the button as inactive too.
				gameObject.GetComponent<Toggle>().isOn = false;
			}
		}
	}

	public void PlayClick(){

		if (this.gameObject.GetComponent<Toggle> ().isOn) {
			audio_source.GetComponent<AudioSource>().PlayOneShot(click);
		}
	}
	
}
