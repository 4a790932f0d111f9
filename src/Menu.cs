/*
 * Shows or hides a panel for the menu manager. With direct off it sets the Animator's On flag and
 * switches the CanvasGroup's input, leaving the object active. With direct on it activates or
 * deactivates the GameObject instead. A missing Animator or CanvasGroup is skipped.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	private CanvasGroup thisCanvas;
	private Animator anim;
	public bool direct;
	void Start ()
	{
	}
	
	void Awake(){
		thisCanvas = GetComponent<CanvasGroup> ();
		anim = GetComponent<Animator> ();

	}
	
	public void Disable(){
		if (!direct) {
			
			if(anim)
				anim.SetBool("On",false);
			
			if (thisCanvas) {
				
				thisCanvas.interactable = false;
				thisCanvas.blocksRaycasts = false;
				
			}
		}else {
			
			gameObject.SetActive (false);
		}
		
    }
	
	public void Enable(){
		
		if (!direct) {
			
			if(anim)
				anim.SetBool("On",true);
			if (thisCanvas) {
			
				thisCanvas.interactable = true;
				thisCanvas.blocksRaycasts = true;
				
			}
		}else {
			
			gameObject.SetActive (true);
		}
	}
	
	
	void Update ()
	{
	}
}
