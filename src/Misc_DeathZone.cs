using UnityEngine;

public class Misc_DeathZone : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Matches by exact clone name, so zombies that are renamed or not cloned from the prefab pass
    /// through.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.name == "Zombie(Clone)") {
            coll.GetComponent<Zombie>().kill_zombie(coll.gameObject, 0f, 200f, 200f);
        }
    }
}
