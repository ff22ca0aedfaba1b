using UnityEngine;

public class AB2 : StateMachineBehaviour {

	// OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
	public string currentAnimation;
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if(currentAnimation == "T2"){ 
			// TauntNo 0 and 3 play the same line, as do 1 and 4 below; any value outside 0 to 4
			// plays nothing.
			if(animator.GetInteger("TauntNo")==0 || animator.GetInteger("TauntNo")==3){
				GameManagerScripting.instance.TauntComeHere.GetComponent<AudioSource> ().Play ();
			}
			if(animator.GetInteger("TauntNo")==2){
				GameManagerScripting.instance.TauntShh.GetComponent<AudioSource> ().Play ();
			}
			if(animator.GetInteger("TauntNo")==4 || animator.GetInteger("TauntNo")==1){
				GameManagerScripting.instance.Tauntbeatyou.GetComponent<AudioSource> ().Play ();
			}
		}
		if (currentAnimation == "PK") {
			// This static flag stays true until the same PK state exits.
			PlayerScripting.isPlayerKick = true;
		}
	}
	// OnStateExit is called when a transition ends and the state machine finishes evaluating this state
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (currentAnimation == "PK") {
			PlayerScripting.isPlayerKick = false;
		}
	}
}
