/*
 * Puts an animal into or out of swimming when its collider tagged Body enters or leaves this
 * trigger, using the AnimalAI on the collider's root object.
 */
using UnityEngine;

public class WaterScript : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other){
		AnimalAI animalScript = other.transform.root.GetComponent<AnimalAI>();
		if(animalScript && other.tag == "Body"){
			animalScript.Swim();
		}
	}

	void OnTriggerExit (Collider other){
		AnimalAI animalScript = other.transform.root.GetComponent<AnimalAI>();
		if(animalScript && other.tag == "Body"){
			animalScript.EndSwim();
		}
	}
}
