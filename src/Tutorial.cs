/*
 * Each time the object is enabled, it shows tutorial1 after 3 seconds, swaps to tutorial2 after 7
 * more, and hides both 7 seconds later, with each stage starting the next coroutine.
 */
using UnityEngine;
using System.Collections;

public class Tutorial : MonoBehaviour {
	
	public GameObject tutorial1;
	public GameObject tutorial2;
	
	/// <summary>
	/// Start runs after the first OnEnable, so both panels stay hidden until the first coroutine
	/// step.
	/// </summary>
	void Start () {
		tutorial1.SetActive(false);
		tutorial2.SetActive(false);
	}
	
	void OnEnable(){
		StartCoroutine(Tutorial1());
	}
	
	IEnumerator Tutorial1(){
		yield return new WaitForSeconds(3);
		tutorial1.SetActive(true);
		tutorial2.SetActive(false);
		StartCoroutine(Tutorial2());
	}
	
	IEnumerator Tutorial2(){
		yield return new WaitForSeconds(7);
		tutorial1.SetActive(false);
		tutorial2.SetActive(true);
		StartCoroutine(TutorialEnd());
	}

	IEnumerator TutorialEnd(){
		yield return new WaitForSeconds(7);
		tutorial1.SetActive(false);
		tutorial2.SetActive(false);
		
	}
}
