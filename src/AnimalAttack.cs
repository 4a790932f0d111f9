/*
 * Stays disabled until AnimalAI enables it at the last run point; then it re-targets every second
 * and attacks within attackDistance.
 */
using UnityEngine;

public class AnimalAttack : MonoBehaviour {

	AnimalAI animal;
	
	public float attackDistance = 10f;
	
	void OnEnable() {
		InvokeRepeating("CheckDestination", 0f, 1f);
	}
	
	void OnDisable() {
		CancelInvoke("CheckDestination");
	}
	
	void Awake() {
		animal = GetComponent<AnimalAI>();
		// Disabled at start, so OnEnable schedules CheckDestination only once AnimalAI enables
		// this component.
		enabled = false;
	}
	
	void CheckDestination() {
		if (!animal.dead) {
			animal.ChangeRunDestination();
		}
	}
	
	// Update is called once per frame
	void Update () {
		float distance = Vector3.Distance(transform.position, GunControl.position);
		if (distance <= attackDistance) {
			animal.Attack();
		}
	}
}
