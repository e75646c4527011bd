using UnityEngine;


/// <summary>
/// Holds references to the four placement buttons, but disable_all_buttons does nothing, so callers
/// get no effect from it.
/// </summary>
public class Button_Disable_all_buttons : MonoBehaviour {

    private Button_mine button_mine;
    private Button_fence button_block;
    private Button_jumppad button_jumppad;
    private Button_forcefield button_forcefield;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Callers such as Button_kill_all rely on this to clear other tools before arming their own.
    /// </summary>
    public void disable_all_buttons() {
    }
}
