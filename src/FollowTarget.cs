/*
 * Each frame, steers this object's NavMeshAgent toward the target object's current position.
 */
using UnityEngine;

public enum WaterQuality {
High = 2,Medium = 1,Low = 0}

public class FollowTarget : MonoBehaviour {


	public GameObject target;

	void Start () {
	}
	void Update () {
		GetComponent<NavMeshAgent> ().SetDestination (target.transform.position);
	}

}
