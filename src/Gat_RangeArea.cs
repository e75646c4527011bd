/*
 * A trigger zone that tells Gat_gun whether an enemy is inside and counts how many enemies have
 * entered since the last restart; the gun compares that count with its start threshold.
 */
using UnityEngine;

public class Gat_RangeArea : MonoBehaviour {

	private bool targetInZone;
	private bool GameRestarting;

	public int number_of_enemies_past;

	void Start () {
		targetInZone = false;
		number_of_enemies_past = 0;
	}

	void Update () {

		GameRestarting = GameObject.Find ("MainGameObj").GetComponent<Misc_MainGameText> ().isGameBeingRestarted ();
		if (GameRestarting) {
			targetInZone = false;
			number_of_enemies_past = 0;
		}

	}

	void OnTriggerEnter2D (Collider2D coll){
		if (coll.tag == "Enemy") {
			targetInZone = true; 
			number_of_enemies_past ++;
		}
		else { targetInZone = false;}
	}

	void OnTriggerStay2D (Collider2D coll){
		if (coll.tag == "Enemy") {
			targetInZone = true; }
	}

	void OnTriggerExit2D (Collider2D coll){
		if (coll.tag == "Enemy") {
			targetInZone = false; }
	}

	public bool TargetInRange(){
		return targetInZone;
	}

}
