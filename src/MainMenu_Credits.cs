/*
 * Scrolling credits text: every physics step moves it 1.5 units up, and ResetText puts it back at
 * StartPos.
 */
using UnityEngine;

public class MainMenu_Credits : MonoBehaviour {

	public GameObject StartPos;

	void Start () {
	
	}

	void Update () {
	
	}

	void FixedUpdate() {
		GetComponent<Transform> ().position = new Vector2 (GetComponent<Transform> ().position.x, GetComponent<Transform> ().position.y + 1.5f);
	}

	public void ResetText(){
		GetComponent<Transform> ().position = StartPos.GetComponent<Transform> ().position;

	}

}
