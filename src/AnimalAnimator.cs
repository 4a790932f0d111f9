/*
 * On entering each animator state, it refreshes the walk target if walking, sets a new run target
 * on Run, and plays the matching sit, idle or walk sound.
 */
using UnityEngine;

public class AnimalAnimator : StateMachineBehaviour {

	AnimalAI animal;


	
	void Start () {
		
	}
	
	override public void OnStateEnter (Animator anim, AnimatorStateInfo stateInfo, int layerIndex) {
		// The AnimalAI is looked up again on every state entry rather than cached once.
		animal = anim.transform.root.GetComponent<AnimalAI>();
		if (animal.walking) {
			animal.ChangeWalkDestination();
		}
		if (stateInfo.IsName("Run")) {
			animal.ChangeRunDestination();
		}
		else if (stateInfo.IsName("Sit")) {
			animal.PlaySitSound();
		}
		else if (stateInfo.IsName("Idle0")) {
			animal.PlayIdleSound();
		}
		else if (stateInfo.IsName("Walk0") || stateInfo.IsName("Walk1")) {
			animal.PlayWalkSound();
		}
	}		
	
	void Update () {
	
	}
	
}
