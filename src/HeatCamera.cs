using UnityEngine;

/// <summary>
/// Marker component with no behaviour of its own.
/// </summary>
public class HeatCamera : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
