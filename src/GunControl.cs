using UnityEngine;
using System.Collections;

public class GunControl : MonoBehaviour
{
	public delegate void ActionCameraEnabled();
	public static event GameCheck levelClearCheck;


	public float minFOV = 60;	//minimum FOV value for Zoom In
	public Transform arms;
	public Transform bulletInstantiationPoint;
	public GameObject actionCameraBullet;
	public GameObject actionCamParticle, snowParticle;	//Particle for Gun OFF

	public TouchScreenVal aimTouch;		//Input Touch Position
	public int magazineSize = 1;		//Magazine Size
	public float minAngleX, maxAngleX;	//X axis clamp for shooting direction
	public float minAngleY, maxAngleY;	//Y axis clamp for shooting direction

	public Camera mainCamera;			//Main Camera
	public Camera heatCamera;			//Heat Camera if any
	public bool hideWhileZoom = true;	//Hide Gun while Zooming?

	public LayerMask gunONMask;			//Culling Mask for Normal View i.e. whole stuff except Gun Object
	public LayerMask gunOFFMask;		//Culling Mask for Zooming View i.e. only display Gun Object

	//SFX for Gun
	public AudioClip shootFX, reloadFX;
	public AudioClip zoomFX, unZoomFX;
	public bool autoReloadSound = true;
	public AudioClip rldFX1, rldFX2;
	[HideInInspector]
	public bool snowScene;

	public bool canHeatVision;		//Switch it to True when using Heat Camera


	int magazine;	//Current Magazine

	Animator anim;	//Animator Component on Gun

	float angleX;	//Clamped angle value for X axis
	float angleY;	//Clamped angle value for Y axis
	
	bool allowShoot;	//Check whether Gun could fire or not
	bool zooming;		//Check whether Gun is Zooming
	bool zoomSliding;	//Check whether Zooming Slider is sliding
	bool stopControl;	//Check whether End-game point has reached so no control on Arms

	bool wasZoomed;		//Check whether Gun was Zoomed after Reloading animation

	AudioSource myAudio;

	public float actionBulletForce = 100;

	//Align Positions for Practice Target Gun
	Vector3 positionAlignment;
	Vector3 rotationAlignment;

	public delegate void ScopeVisibility(bool visible);
	public event ScopeVisibility toggleScope;

	public delegate bool GameCheck(string tag);
	public static event GameCheck disableGameplayMenu;

	public static Vector3 position;

	public ParticleEmitter shootP, smokeP;

	public static event ActionCameraEnabled finalShoot;

	public event ScopeVisibility toggleCrosshair;

	void Start()
	{
		position = transform.position;

		// FOV must stay in 1..60 because zoom only narrows the view from the default 60.
		if (minFOV > 60 || minFOV < 1)
		{
			minFOV = 60;
		}

		aimTouch.Initial ();
		angleX = 0;
		angleY = 0;

		allowShoot = true;
		zooming = false;
		zoomSliding = false;
		stopControl = false;
		wasZoomed = false;

		magazine = magazineSize;

		myAudio.PlayOneShot(unZoomFX);

		if(heatCamera)
			heatCamera.gameObject.SetActive (false);
	}

	void OnEnable()
	{
		PlayerControl.heatVisionON += EnableHeatVision;
		PlayerControl.heatVisionOFF += DisableHeatVision;
	}

	void OnDisable()
	{
		PlayerControl.heatVisionON -= EnableHeatVision;
		PlayerControl.heatVisionOFF -= DisableHeatVision;
	}

	void Awake()
	{
		anim = GetComponent<Animator>();
		myAudio = GetComponent<AudioSource> ();
	}

	void Update()
	{
		position = transform.position;

		Vector2 touchPos = Vector2.zero;

		if (!GameplayControl.gameOver && !GameplayControl.levelClear && !stopControl) {
			touchPos = aimTouch.OnDragDirection (true);	//Input of Screen Touch
		}

		if(!GameplayControl.gameOver && !GameplayControl.levelClear && !GameplayControl.actionCam)
		{
			if (zoomSliding) {
				//Slide Camera FOV according to Zoom Slider
				float cameraView = 60 - (60 - minFOV) * ZoomSlider.zoomValue;
				mainCamera.fieldOfView = cameraView;

				//Reduce Gun Sensitivity while Zooming In
				// Sensitivity factor from the current FOV: at 60 it is 0 (full speed), at 10 it is
				// 1 (speed x0.25). Example: FOV 35 gives 0.5, so drag speed is scaled by 0.625.
				float value = (50 - (cameraView - 10)) / 50;

				// Uses fixedDeltaTime, which ActionCam scales with timeScale, so aiming slows down
				// during slow motion as well.
				angleX += Time.fixedDeltaTime * touchPos.y * (1 - value * 0.75f) * 1.75f;
				angleY += Time.fixedDeltaTime * touchPos.x * (1 - value * 0.75f) * 1.75f;
			} else {
				// on touch drag, calculate x and y axis
				angleX += Time.fixedDeltaTime * touchPos.y * 1.75f;
				angleY += Time.fixedDeltaTime * touchPos.x * 1.75f;
			}
		}

		//Clamp angles between min and max values
		angleX = Mathf.Clamp (angleX, minAngleX, maxAngleX);
		angleY = Mathf.Clamp (angleY, minAngleY, maxAngleY);

		//Rotate Gun
		arms.localEulerAngles = new Vector3 (angleX, angleY, arms.localEulerAngles.z);	//Apply Clamped Angles to Arms

		// The heat camera copies the main camera's FOV each frame so thermal view matches the
		// zoom.
		if (heatCamera) {
			if(heatCamera.fieldOfView != mainCamera.fieldOfView)
				heatCamera.fieldOfView = mainCamera.fieldOfView;
		}
	}

	/// <summary>
	/// Fires once per allowShoot window and returns the rounds left; after the last round the
	/// magazine refills at once and the Reload animation takes over.
	/// </summary>
	public int Shoot() {
		if (allowShoot) {
			AnimalAI.run = true;
			CastRay ();

			allowShoot = false;

			// Only one of the two magazine blocks should run per shot; the animator state and the
			// zooming flag decide which one.
			if (anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))	//if Normal Firing
			{
				magazine -= 1;
				if(magazine <= 0)
				{
					magazine = magazineSize;
					anim.SetBool("Reload", true);

					if (toggleCrosshair != null)
						toggleCrosshair (false);
				}

				anim.SetBool("Shoot", true);
			}

			if (zooming || anim.GetCurrentAnimatorStateInfo (0).IsName ("ZoomIdle"))	//if Zoomed in Firing
			{
				magazine -= 1;
				if(magazine <= 0)
				{
					magazine = magazineSize;
					anim.SetBool("Reload", true);

					// Remembered so CheckWasZoomed can zoom back in after the reload animation.
					wasZoomed = true;
					if(toggleCrosshair != null)
						toggleCrosshair(false);

					anim.SetBool("Zoom", false);
					zooming = false;
					if (!hideWhileZoom) {
						mainCamera.fieldOfView = 60;
					}
				}

				anim.SetBool ("ZoomShoot", true);
			}
		}

		return magazine;
	}

	/// <summary>
	/// Casts from the screen centre along the camera's forward direction, so a hit always matches
	/// the crosshair.
	/// </summary>
	void CastRay()
	{
		RaycastHit hit;

		//Get Middle of Screen Position
		Vector3 screenPosition = mainCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0));
		//Cast a Ray from Screen Position
		if(Physics.Raycast(screenPosition, mainCamera.transform.forward, out hit))
		{
			AnimalAI animScript = hit.transform.root.GetComponent<AnimalAI>();
			if(animScript)	//if Ray hit any animal
			{
				//Position Alignment for Target Practise
				positionAlignment = animScript.transform.position;
				rotationAlignment = animScript.transform.eulerAngles;

				bool finalShot = false;
				string colliderTag = string.Empty;
				// A Body hit is upgraded to Lung if any collider on the same ray is tagged Lung,
				// because the body collider can hide the lung behind it.
				if(hit.collider.tag != "Body")	//if Hit other than Body Collider
				{
					colliderTag = hit.collider.tag;
				}
				else
				{
					RaycastHit[] allHits = Physics.RaycastAll(screenPosition, mainCamera.transform.forward);
					bool lungHit = false;
					for(int i=0; i<allHits.Length; i++)
					{
						if(allHits[i].collider.tag == "Lung")
						{
							lungHit = true;
						}
					}

					if(lungHit)
					{
						colliderTag = "Lung";
					}
					else
					{
						colliderTag= "Body";
					}
				}

				//if it hit Level Target
				if(levelClearCheck(colliderTag) && animScript.DeathCheck(colliderTag))
				{
					finalShot = true;
				}

				if(finalShot)
				{
					// Close hits or a missing bullet prefab get a short slow-motion instead of the
					// bullet camera.
					if(hit.distance < 15f || actionCameraBullet == null)
					{
						myAudio.PlayOneShot(shootFX);
						animScript.GotHit(colliderTag, hit);
						ActionCam(hit, colliderTag, false);
					}
					else
					{
						// The animal is snapped to the pose it had at the hit so the flying bullet
						// reaches the same spot.
						animScript.PositionAlignment(positionAlignment, rotationAlignment);
						ActionCam(hit, colliderTag, true);
					}
				}
				else
				{
					myAudio.PlayOneShot(shootFX);
					shootP.Emit();
					smokeP.Emit();

					animScript.GotHit(colliderTag, hit);
				}
			}
			else
			{
				myAudio.PlayOneShot(shootFX);
				shootP.Emit();
				smokeP.Emit();
			}
		} else {
			myAudio.PlayOneShot(shootFX);
			shootP.Emit();
			smokeP.Emit();
		}
	}


	/// <summary>
	/// newCamera true starts the bullet-follow camera and hands control away; false gives a
	/// half-second slowdown with the normal view kept.
	/// </summary>
	void ActionCam(RaycastHit hitInfo, string tag, bool newCamera)
	{
		if (newCamera)
		{
			stopControl = true;
			mainCamera.gameObject.SetActive(false);

			disableGameplayMenu(string.Empty);

			if (finalShoot != null)
				finalShoot();

			GameObject actionParticle = Instantiate(actionCamParticle, bulletInstantiationPoint.position , bulletInstantiationPoint.rotation) as GameObject;
			GameObject newBullet = Instantiate(actionCameraBullet, bulletInstantiationPoint.position , bulletInstantiationPoint.rotation) as GameObject;

			newBullet.GetComponent<ActionCamera>().Initial(hitInfo, tag);
			if(snowScene)
				newBullet.GetComponent<ActionCamera>().snowParticle.SetActive(true);
			newBullet.transform.LookAt(hitInfo.point);
			actionParticle.transform.parent = bulletInstantiationPoint;
			newBullet.GetComponent<Rigidbody>().AddForce(newBullet.transform.forward * actionBulletForce);
			Destroy(actionParticle, 2.0f);

			// Physics step scales with timeScale so the bullet moves smoothly: 0.02 * 0.05 = 0.001
			// s.
			Time.timeScale = 0.05f;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;
		}
		else
		{
			shootP.Emit();
			smokeP.Emit();

			Time.timeScale = 0.2f;
			Time.fixedDeltaTime = 0.02F * Time.timeScale;

			StartCoroutine(ResumeTime(0.5f));
		}
	}

	public void CheckWasZoomed()
	{
		if (wasZoomed)
		{
			wasZoomed = false;
			ToggleZoom();
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so at 0.2 the 0.5 s wait lasts about 2.5 real seconds.
	/// </summary>
	IEnumerator ResumeTime(float wait)
	{
		yield return new WaitForSeconds(wait);
		// Only undoes its own 0.2 slowdown, so a bullet camera started in the meantime (0.05) is
		// not cut short.
		if(Time.timeScale == 0.2f)
			Time.timeScale = 1f;
		Time.fixedDeltaTime = 0.02F * Time.timeScale;
	}

	//	Change in Shooting Animation States
	public void EndShoot()
	{
		anim.SetBool ("ZoomShoot", false);
		anim.SetBool ("Shoot", false);
	}

	/// <summary>
	/// Called from the animation when reloading ends; shooting is re-enabled separately by
	/// AllowShootTimed.
	/// </summary>
	public void AllowShoot()
	{
		anim.SetBool("Reload", false);
		anim.SetBool ("Shoot", false);

		if (!autoReloadSound)
			myAudio.PlayOneShot (rldFX2);
	}

	//	Enable or Disable Aiming
	public void ToggleZoom()
	{
		if(!zooming)
		{
			Zoom();
		}
		else
		{
			Unzoom();
		}
	}
	
	void Zoom()
	{
		// Zooming is refused while firing or reloading; shooting stays off until
		// ToggleGunVisibility runs at the end of the zoom animation.
		if(anim.GetCurrentAnimatorStateInfo(0).IsName("Idle") || anim.GetCurrentAnimatorStateInfo(0).IsName("Unzoom")) //Check if Gun is not Firing or Reloading
		{
			zooming = true;
			anim.SetBool("Zoom", true);
			myAudio.PlayOneShot(zoomFX);

			if (toggleCrosshair != null)
				toggleCrosshair (false);

			allowShoot = false;
		}
	}

	void Unzoom()
	{
		zooming = false;
		allowShoot = false;
		anim.SetBool ("Zoom", false);
		myAudio.PlayOneShot(unZoomFX);

		if (!hideWhileZoom) {
			mainCamera.fieldOfView = 60;
		}
	}

	/// <summary>
	/// Called from the zoom animation: when zoomed it either shows the scope overlay or narrows the
	/// FOV, when unzoomed it restores the full view and resets the slider.
	/// </summary>
	public void ToggleGunVisibility()
	{
		if(zooming)
		{
			if(hideWhileZoom)
			{
				mainCamera.cullingMask = gunOFFMask;

				if(toggleScope != null)
					toggleScope(true);

				zoomSliding = true;
			}
			else
			{
				mainCamera.fieldOfView = minFOV;
			}
			allowShoot = true;
		}
		else
		{
			mainCamera.cullingMask = gunONMask;
			mainCamera.fieldOfView = 60;
			ZoomSlider.zoomValue = 0;

			if(toggleScope != null)
				toggleScope(false);
			
			zoomSliding = false;
		}
	}

	public void PlayReloadSound()
	{
		if (autoReloadSound)
			myAudio.PlayOneShot (reloadFX);
		else {
			myAudio.PlayOneShot (rldFX1);
		}
	}

	public void ShakeCamera()
	{
		anim.SetBool ("Shake", true);
	}

	public void AllowShootTimed()
	{
		allowShoot = true;
		if (!zooming && toggleCrosshair != null)
			toggleCrosshair (true);

		// Stays blocked while a reload is still pending outside zoom.
		if (!zooming && anim.GetBool ("Reload"))
			allowShoot = false;
	}

	public void EnableHeatVision()
	{
		if(heatCamera)
			heatCamera.gameObject.SetActive (true);
	}

	public void DisableHeatVision()
	{
		if(heatCamera)
			heatCamera.gameObject.SetActive (false);
	}
}
