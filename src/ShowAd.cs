using UnityEngine;

public class ShowAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Called from elsewhere but does nothing.
    /// </summary>
    public void ShowLoadedAd()
    {
    }
}
