/*
 * A removal tool: while its Toggle is on, a left click on a placed item's finger-area collider
 * destroys that item's parent object and gives one unit of stock back to the matching
 * Button_SpawnTool, found by its object name. Each removal switches the toggle off. Every frame
 * the flag mirrors the toggle, is cleared during a restart, and picks the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_snipe : MonoBehaviour {

	public bool button_active;

	public GameObject sprite_off;
	public GameObject sprite_on;

	private GameObject audio_source;
	public AudioClip click;
	
	private bool GameRestarting;
    
	void Start(){
		button_active = false;
	}

	void Update () {
		
		button_active = gameObject.GetComponent<Toggle> ().isOn;
		// Looked up every frame, so PlayClick depends on Update having run at least once.
		audio_source = GameObject.Find("Audio Source");

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		// Only the local flag is cleared, which keeps this frame's click from removing anything;
		// the Toggle itself is left as it is.
		if (GameRestarting) {
			button_active = false;
		}
		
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
		// OverlapPointAll returns an empty array when nothing is under the point, so the loop then
		// does nothing.
		if (hit != null) {
			if( phase == "began" ){
				
				if(button_active == true){

					// Every collider under the point is checked; the name of its object picks
					// which spawn button gets its count back.
					for(int i = 0; i < hit.Length; i++){

						if(hit[i].GetComponent<Collider2D>().gameObject.name == "MineFingerArea"){

							// Lowers the count on the "BuMine" spawn button, so its label rises by
							// one, e.g. "0x" back to "1x"; the parent destroyed next is the placed
							// item itself.
							GameObject.Find("BuMine").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
							Destroy(hit[i].gameObject.transform.parent.gameObject);

							button_active = false;

							// Switching the toggle off ends removal mode until it is toggled on
							// again.
							this.gameObject.GetComponent<Toggle>().isOn = false;

						}

						else if(hit[i].GetComponent<Collider2D>().gameObject.name == "ForceFieldPadFingerArea"){
							
							GameObject.Find("BuForcefieldpad").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
							Destroy(hit[i].gameObject.transform.parent.gameObject);
							
							button_active = false;
							
							this.gameObject.GetComponent<Toggle>().isOn = false;
							
						}

						else if(hit[i].GetComponent<Collider2D>().gameObject.name == "JumppadFingerArea"){
							
							GameObject.Find("BuJumppad").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
							Destroy(hit[i].gameObject.transform.parent.gameObject);
							
							button_active = false;
							
							this.gameObject.GetComponent<Toggle>().isOn = false;
							
						}

						else if(hit[i].GetComponent<Collider2D>().gameObject.name == "FenceFingerArea"){
							
							GameObject.Find("BuFence").GetComponent<Button_SpawnTool>().number_of_spawned_items--;
							Destroy(hit[i].gameObject.transform.parent.gameObject);
							
							button_active = false;
							
							this.gameObject.GetComponent<Toggle>().isOn = false;
							
						}

					}
					
				}
				
			}

		}
	}

	/// <summary>
	/// Plays the click only while the toggle is on.
	/// </summary>
	public void PlayClick(){
		
		if (this.gameObject.GetComponent<Toggle> ().isOn) {
			audio_source.GetComponent<AudioSource>().PlayOneShot(click);
		}
	}

}
