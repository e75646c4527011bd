using UnityEngine;


/// <summary>
/// Runs on the Animator state that holds this behaviour, not on a scene object.
/// </summary>
public class Gat_Enable_Range_Area : StateMachineBehaviour {

    public GameObject Gatling;

    //sets the bool to play the "rotating" animation
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Found by name; if no Gatling_gun exists this throws on state exit.
        GameObject Rota_Gat = GameObject.Find("Gatling_gun");
        Rota_Gat.GetComponent<Animator>().SetBool("rising_anim_done", true);
    }


}
