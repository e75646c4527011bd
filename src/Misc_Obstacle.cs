using UnityEngine;

/// <summary>
/// Restores an obstacle's sprite and collider on every frame of the restart window.
/// </summary>
public class Misc_Obstacle : MonoBehaviour {

    bool GameRestarting;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        GameRestarting = GameObject.Find("MainGameObj").GetComponent<Misc_MainGameText>().isGameBeingRestarted();
        if (GameRestarting) {
            this.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        }
    }
}
