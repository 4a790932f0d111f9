/*
 * Waits four seconds, then loads the next scene in build order asynchronously, either at start or
 * when LoadScene is called.
 */
using UnityEngine;
using System.Collections;

public class SplashScene : MonoBehaviour {
	
	public bool startCall;
	
	void Start () {
		if(startCall)
			StartCoroutine(LoadNext());
	}

	public void LoadScene () {
		StartCoroutine(LoadNext());
	}
		
	IEnumerator LoadNext(){
		yield return new WaitForSeconds(4.0f);
		Application.LoadLevelAsync(Application.loadedLevel+1);
	}
}
