/*
 * Spawns a random animal prefab at point1 every interval seconds and sends it running toward
 * point2, until the GunControl finalShoot event stops new spawns.
 */
using UnityEngine;

public class Stampede : MonoBehaviour {
	
	private PlayerControl playerCtrl;
	public GameObject[] animal;
	public Transform point1;
	public Transform point2;
	public float interval = 4.0f;
	
	private bool allowBirth;
	

	void Start () {
		// AnimalAI.run is static, so this sets it for every AnimalAI at once.
		AnimalAI.run = true;
		allowBirth = true;
		// interval is read only here, so changing it later does not change the repeat rate.
		InvokeRepeating("InstantiateAnimal",0.5f,interval);
	}

	void OnEnable(){
		GunControl.finalShoot += StopBirths;
	}

	void OnDisable(){
		GunControl.finalShoot -= StopBirths;
	}

	void StopBirths(){
		allowBirth = false;
	}
	
	void Awake(){
		playerCtrl = GetComponent<PlayerControl>();
	}

	void InstantiateAnimal(){
		if(allowBirth){
			// The integer form of Random.Range excludes the upper bound, so any index from 0 to
			// Length-1 can be picked.
			GameObject go = Instantiate(animal[Random.Range(0, animal.Length)], point1.position, point1.rotation) as GameObject;
			go.GetComponent<AnimalAI>().stampede = true;
			go.GetComponent<AnimalAI>().checkEnable = false;
			go.GetComponent<AnimalAI>().runPoints = new Transform[1];
			go.GetComponent<AnimalAI>().runPoints[0] = point2;
		}
	}
}
