using UnityEngine;

/// <summary>
/// Reads the pause state every frame from "MainGameObj"; a release on this button while paused
/// continues the game.
/// </summary>
public class Button_continuegame : MonoBehaviour {

	Sprite[] ButtonSpriteOff;
	Sprite[] ButtonSpriteOn;
	
	private bool MainGamePaused;

	void Start () {
	
	}

	void Update () {

		MainGamePaused = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGamePaused();

		if ( Input.GetMouseButtonDown(0) )
		{		
			CheckTouch(Input.mousePosition, "began");
		}
		if ( Input.GetMouseButtonUp(0) )
		{
			CheckTouch(Input.mousePosition, "ended");
		}
	}

	private void CheckTouch( Vector3 pos, string phase){
		Vector3 wp = Camera.main.ScreenToWorldPoint( pos );
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		Collider2D hit = Physics2D.OverlapPoint (touchPos);
		if (hit != null) {
			if( phase == "began" ){
				
			}
			if( phase == "ended" ){
				if(hit.name == this.gameObject.name && MainGamePaused == true){
					GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().UnpauseGame ();
				}
			}
		}

	}


	
}
