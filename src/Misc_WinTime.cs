using UnityEngine;
using UnityEngine.UI;


//Sets the winning time string
public class Misc_WinTime : MonoBehaviour {

    /// <summary>
    /// Source object whose Misc_GameTimeStat supplies the time string; it must carry that component
    /// or Update throws every frame.
    /// </summary>
    public GameObject Time;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Copied every frame, so the label follows the timer while this object is active.
        gameObject.GetComponent<Text>().text = Time.GetComponent<Misc_GameTimeStat>().getTime();
    }
}
