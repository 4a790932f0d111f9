/*
 * Resets the stored panel to 0 and, five seconds after start, begins loading the language
 * selection scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FeatureGraphicScript : MonoBehaviour {
	void Start(){
		PlayerPrefs.SetInt ("Panel", 0);
		StartCoroutine (LoadNext ());
	}

	IEnumerator LoadNext(){
		yield return new WaitForSeconds (5f);
		Application.LoadLevelAsync ("SelectionLanguageScene");
	}
}
