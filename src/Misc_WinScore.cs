using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the live score from the linked Misc_Score object.
/// </summary>
public class Misc_WinScore : MonoBehaviour {

    public GameObject Score;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        this.gameObject.GetComponent<Text>().text = "SCORE: " + Score.GetComponent<Misc_Score>().score;
	}
}
