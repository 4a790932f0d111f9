using UnityEngine;

public enum WaterQuality {
High = 2,Medium = 1,Low = 0}

public class chekinhhh : MonoBehaviour {


	public GameObject target;

	void Start () {
		NavMeshAgent navMeshAgent = GetComponent<NavMeshAgent>();
	}
	void Update () {
		// The destination is reset every frame so the agent follows a moving target.
		GetComponent<NavMeshAgent> ().SetDestination (target.transform.position);
	}

}
