using UnityEngine;
using UnityEngine.Advertisements;

public class ShowAd : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Shows the ad that is loaded, when one is ready.
    /// </summary>
    public void ShowLoadedAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
