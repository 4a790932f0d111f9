/*
 * Lets animation events on the animated child reach the AnimalAI found on the root object.
 */
using UnityEngine;

public class AnimalAnimationEvents : MonoBehaviour {

	private AnimalAI animal;

	
	void Start () {
	
	}
	
	void Awake() {
		animal = transform.root.GetComponent<AnimalAI>();
	}
	
	
	public void PlayWalkAnimation() {
		animal.WalkAnim();
	}
	
	public void PlayAttackSound() {
		animal.PlayAttackSound();
	}
	
	public void PlayCheckSound() {
		animal.PlayCheckSound();
	}
	
}
