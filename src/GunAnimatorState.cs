/*
 * Calls CheckWasZoomed on the animated object's GunControl whenever the animator leaves its state
 * named Reload.
 */
using UnityEngine;

public class GunAnimatorState : StateMachineBehaviour {
	
	override public void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex) {
		GunControl gunControl = anim.GetComponent<GunControl>();
		if (stateInfo.IsName("Reload")) {
			gunControl.CheckWasZoomed();
		}
	}
}
