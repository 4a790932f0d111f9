/*
 * Drives a projectile's close-up shot toward a raycast hit point through four states. It speeds
 * time up at first, switches to slow motion with a detached, retreating camera within 1.5 units,
 * and resolves the hit within 0.2 units. On resolving, it freezes the bullet, raises resumeMotion
 * and applies damage through the hit object's root AnimalAI. Initial should run before the first
 * Update, because every distance check uses the stored hit.
 */
using UnityEngine;
using System.Collections;

public class ActionCamera : MonoBehaviour {

	public GameObject bullet;
	public GameObject myCamera;
	public GameObject snowParticle;
	public Transform finalActionPoint;
	public AudioClip startSFX;
	public AudioClip hitSFX;
	public AudioClip bulletTime;
	private Rigidbody rigBody;
	private Animator myAnim;
	private AudioSource myAudio;
	private RaycastHit hit;
	private string hitArea;
	
	private bool assignState2Values;
	private bool assignState3Values;
	private bool startLerp;
	private bool moveCamera;
	private int state;
	
	public delegate void VoidEvent();
	public static event VoidEvent resumeMotion;
	

	
	void Start () {
		myAudio.PlayOneShot(startSFX);
		myAudio.Play();
		state = 0;
		assignState2Values = false;
		assignState3Values = false;
		startLerp = false;
		moveCamera = false;
		GameplayControl.actionCam = true;
		StartCoroutine(StartLerp());
	}
	
	void Awake() {
		myAnim = GetComponent<Animator>();
		rigBody = GetComponent<Rigidbody>();
		myAudio = GetComponent<AudioSource>();
		// The integer overload of Random.Range excludes its maximum, so this picks Anim1, Anim2 or
		// Anim3.
		int num = Random.Range(1, 4);
		myAnim.SetBool("Anim" + num.ToString(), true);
	}
	
	IEnumerator StartLerp() {
		yield return new WaitForSeconds(0.2f);
		startLerp = true;
	}
	
	public void Initial(RaycastHit hitInfo, string hitArea) {
		hit = hitInfo;
		this.hitArea = hitArea;
	}
	
	public void GotoState1() {
		state = 1;
	}
	
	// Update is called once per frame
	void Update () {
	
		// Checking state < 2 also moves state 1 into state 2, so GotoState1 only pauses the
		// time-scale ramp until the target is near.
		if (Vector3.Distance(transform.position, hit.point) <= 1.5f && state < 2) {
			state = 2;
		}
	
		if (moveCamera) {
			// Scaled deltaTime divided by timeScale gives roughly real elapsed time, so the camera
			// backs off at about 0.75 units per real second whatever the slow motion.
			myCamera.transform.Translate(-Vector3.forward*Time.deltaTime*(0.75f/Time.timeScale));
		}
	
		switch (state) {
	
		case 0 : 
			
			if (startLerp) {
				
				Time.timeScale = Mathf.Lerp(Time.timeScale, 3f, Time.deltaTime*0.7f);
				// Tying fixedDeltaTime to the scale keeps physics steps per real second constant;
				// at timeScale 3 the step is 0.06.
				Time.fixedDeltaTime = 0.02f*Time.timeScale;
			}
			
			break;
		
		case 1 :
			
			
			
			break;
		
		case 2 :
			
				
			if (!assignState2Values) {
				
				myAudio.clip = bulletTime;
				myAudio.Play();
				
				assignState2Values = true;
				myAnim.enabled = false;
				myCamera.transform.position = finalActionPoint.position;
				myCamera.transform.rotation = finalActionPoint.rotation;
				// Unparenting keeps the camera at the final pose instead of travelling on with
				// this object.
				myCamera.transform.parent = null;
				moveCamera = true;
				
				Time.timeScale = 0.25f;
				Time.fixedDeltaTime = Time.timeScale*0.02f;
			}
			
			if (Vector3.Distance(transform.position, hit.point) <= 0.2f) {
				state = 3;
			}
			
			break;
			
		case 3 :

			if (!assignState3Values) {
				
				myAudio.Stop();
				
				assignState3Values = true;
				rigBody.velocity = Vector3.zero;
				
				bullet.GetComponent<Animator>().speed = 0f;
				bullet.GetComponent<MeshRenderer>().enabled = false;
				resumeMotion();
				
				
				Time.timeScale = 0.75f;
				Time.fixedDeltaTime = Time.timeScale*0.02f;
				
				myAudio.PlayOneShot(hitSFX);

				hit.transform.root.GetComponent<AnimalAI>().GotHit(hitArea, hit);
			}
			
			break;
		}
	}
}
