using UnityEngine;


/// <summary>
/// Holds references to the four placement buttons and switches them all off.
/// </summary>
public class Button_Disable_all_buttons : MonoBehaviour {

    private Button_mine button_mine;
    private Button_fence button_fence;
    private Button_jumppad button_jumppad;
    private Button_forcefield button_forcefield;

    // Use this for initialization
    void Start () {
        button_mine = FindObjectOfType<Button_mine>();
        button_fence = FindObjectOfType<Button_fence>();
        button_jumppad = FindObjectOfType<Button_jumppad>();
        button_forcefield = FindObjectOfType<Button_forcefield>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Callers such as Button_kill_all rely on this to clear other tools before arming their own.
    /// </summary>
    public void disable_all_buttons() {
        // Each button's button_active follows its Toggle.
        button_mine.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
        button_fence.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
        button_jumppad.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
        button_forcefield.GetComponent<UnityEngine.UI.Toggle>().isOn = false;
    }
}
