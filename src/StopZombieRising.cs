using UnityEngine;

public class StopZombieRising : MonoBehaviour {

    public GameObject motherzombie;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StopRising()
    {
        // Clears the rising flag on this object's Animator so its state machine can leave the
        // rising state.
        gameObject.GetComponent<Animator>().SetBool("rising", false);
    }
}
