using UnityEngine;

public class StartGameCamera : MonoBehaviour {
	
	public Transform animal;
	public GameObject snowParticle;
	public bool snowScene;
	
	// Extra Distances;
	public float frontDistance = 10;
	public float rightDistance = 10;
	public float upDistance = 10;		
	public float lookAtDistance = 5;
	
	
	void Start () {
		if(snowScene){
			snowParticle.SetActive(true);
			
			
		}
	}
	
	/// <summary>
	/// Places the camera ahead of, left of and above the animal and aims above it; skipped once the
	/// animal is gone.
	/// </summary>
	void Update () {
		if(animal){
			// Set position relative to the animal
			transform.position = animal.position + animal.forward*frontDistance - animal.right*rightDistance + animal.up*upDistance;
			
			// Look at a point above the animal
			transform.LookAt(animal.position + Vector3.up*lookAtDistance);
		}	
	}
}
