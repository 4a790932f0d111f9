/*
 * Spawns the player's gun rig from saved choices and connects the gameplay UI to it.
 * InstantiatePlayer picks one of four prefabs from the Gun and Zoom keys and applies the magazine,
 * zoom and thermal upgrades to its GunControl. It also subscribes the scope and crosshair toggles
 * to the gun's events and sets the crosshair. The button handlers forward to the gun and
 * PlayerMove, so InstantiatePlayer must run first. AnimalAI's static events, subscribed while this
 * is enabled, show a floating health bar over a hit animal and the bite overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerControl : MonoBehaviour {


	private AudioSource myAudio;

	public GameObject[] players;

	[HideInInspector]
	public bool heatVision;
	public	GameObject scope;
	public  GameObject crossHair;
	public  GameObject zoomSlider;
	public GameObject heatVisionButton;
	public GameObject biteImage;
	public Transform instantiationPoint;
	public RectTransform healthRectTrans;
	private GameObject player;
	private Camera mainCamera;
	private Transform healthBarTransform;
	private GunControl gun;



	private GameplayControl gameplayControl;
	private PlayerMove playerMove;
	public AudioClip heatV_ON_SFX;
	public AudioClip heatV_OFF_SFX;
	public AudioClip playerDeathSFX;

	public Text magazineCurrent;
	public Text magazineTotal;
	public Sprite sniperCrosshair;
	public Sprite shotgunCrosshair;
	public bool snowScene;

	public delegate void VoidEvent();
	/// <summary>
	/// ToggleHeatVision invokes these static events directly, so each needs a subscriber when it is
	/// toggled.
	/// </summary>
	public static event VoidEvent heatVisionON;
	public static event VoidEvent heatVisionOFF;


	/// <summary>
	/// True while the health bar follows an animal. It is cleared 3 seconds after the bar is
	/// switched off.
	/// </summary>
	private bool alignHealthBar;
	
	void Start () {
		
		scope.SetActive(false);
		heatVisionButton.SetActive (false);
		heatVision = false;
		alignHealthBar = false;
	}
	
	void Awake(){
		myAudio = GetComponent<AudioSource> ();
		gameplayControl = GetComponent<GameplayControl> ();
	}


	void OnEnable(){
		
		AnimalAI.enableBiteImage+=EnableBiteImage;
		AnimalAI.enableHealthBar+=EnableHealthBar;
		
	}
	
	void OnDisable(){
		
		AnimalAI.enableBiteImage-=EnableBiteImage;
		AnimalAI.enableHealthBar-=EnableHealthBar;
		
	}



	
	public void InstantiatePlayer(){
		
		gameplayControl.timerStart = true;
		// Gun 0 uses prefab 0 without zoom and prefab 1 with any zoom. Gun 1 uses prefab 2, and
		// any other value uses prefab 3, so players needs at least four entries.
		if (PlayerPrefs.GetInt ("Gun") == 0) {
			
			if (PlayerPrefs.GetInt ("Zoom") == 0) {
				player = Instantiate (players [0], instantiationPoint.position, instantiationPoint.rotation) as GameObject;
			} else {
				player = Instantiate (players [1], instantiationPoint.position, instantiationPoint.rotation) as GameObject;
			}
			
		}
		else if(PlayerPrefs.GetInt ("Gun") == 1){
		
			player = Instantiate (players [2], instantiationPoint.position, instantiationPoint.rotation) as GameObject;
		
		}else{
			
			player = Instantiate (players [3], instantiationPoint.position, instantiationPoint.rotation) as GameObject;
			
		}
		
		gun = player.GetComponent<GunControl> ();
		mainCamera = gun.mainCamera;
		
		// Magazine 0, 1 and 2 give 1, 3 and 5 rounds. Any other value keeps the prefab's own size.
		if (PlayerPrefs.GetInt ("Magazine") == 0) {
			gun.magazineSize = 1;
		} else if (PlayerPrefs.GetInt ("Magazine") == 1) {
			gun.magazineSize = 3;
		} else if (PlayerPrefs.GetInt ("Magazine") == 2) {
			gun.magazineSize = 5;
		}
		

		// This groups as (Zoom not 0 and Gun 0) or Gun 1. Gun 1 therefore gets the thermal setting
		// even with Zoom 0, where minFOV keeps the prefab value.
		if (PlayerPrefs.GetInt ("Zoom") != 0 && PlayerPrefs.GetInt ("Gun") == 0  || PlayerPrefs.GetInt ("Gun") == 1) {
			
			if (PlayerPrefs.GetInt ("Zoom") == 1) {
				gun.minFOV  = 35f;
			} else if (PlayerPrefs.GetInt ("Zoom") == 2) {
				gun.minFOV = 10f;
			}
			
			if (PlayerPrefs.GetInt ("Thermal") == 1) {
				gun.canHeatVision = true;
			} else {
				gun.canHeatVision = false;
			}
		}

		playerMove = player.GetComponent<PlayerMove> ();
		playerMove.initialPoint = instantiationPoint;
		

		// The gun's events drive scope and crosshair visibility, so these subscriptions can only
		// follow the spawn.
		gun.toggleScope += ToggleScope;
		gun.toggleCrosshair += ToggleCrosshair;
		
		if (gun.canHeatVision) {
			heatVisionButton.SetActive (true);
		}
		
		if (snowScene) {
			gun.snowParticle.SetActive (true);
			gun.snowScene = true;
		}
		magazineTotal.text = gun.magazineSize.ToString ();
		magazineCurrent.text = gun.magazineSize.ToString ();
		// Gun 2 and above use the 20 by 20 shotgun crosshair; the others use the 100 by 100 sniper
		// crosshair.
		if (PlayerPrefs.GetInt ("Gun") >= 2) {
			crossHair.GetComponent<Image> ().sprite = shotgunCrosshair;
			crossHair.GetComponent<RectTransform> ().sizeDelta = new Vector2 (20, 20);
		} else {
			crossHair.GetComponent<Image> ().sprite = sniperCrosshair;
			crossHair.GetComponent<RectTransform> ().sizeDelta = new Vector2 (100, 100);
		}
	}



	void Update () {
		
		if (mainCamera && alignHealthBar && healthBarTransform) {

			// Places the bar 4 world units above the animal and converts that point to screen
			// space each frame.
			Vector3 v3Screen = RectTransformUtility.WorldToScreenPoint(mainCamera, healthBarTransform.position + Vector3.up*4);
			healthRectTrans.position = v3Screen;
		}
		
	}

	void EnableHealthBar(int health, Transform trans){
		// Cancelling both pending calls lets a new hit restart the 3-second display instead of
		// hiding early. Health is out of 100, so 45 fills 0.45.
		CancelInvoke("DisableHealthBar");
		CancelInvoke("stopHealthAlignment");
		healthBarTransform = trans;
		healthRectTrans.transform.GetChild(0).GetComponent<Image>().fillAmount = health * 1f/100f;

		if (healthRectTrans.gameObject.activeInHierarchy) {
			healthRectTrans.GetComponent<Animator>().SetBool ("On",true);
		
		
		}
		alignHealthBar = true;
		
		Invoke ("DisableHealthBar", 3f);
		
	}


	
	void DisableHealthBar(){
		CancelInvoke("DisableHealthBar");
		CancelInvoke("stopHealthAlignment");
		if (healthRectTrans.gameObject.activeInHierarchy) {
			healthRectTrans.GetComponent<Animator>().SetBool ("On",false);
			
		
		}
		
		// The bar keeps following the animal for 3 more seconds after its Animator On flag is
		// cleared.
		Invoke ("stopHealthAlignment", 3f);
		
		
		
	}

	void stopHealthAlignment(){
		CancelInvoke("stopHealthAlignment");
		alignHealthBar = false;
		healthBarTransform = null;
	}
	
	

	public void Shoot(){
		// The value returned by GunControl.Shoot is shown as the current magazine count.
		magazineCurrent.text = gun.Shoot ().ToString();
	}
	
	public void ToggleZoom(){
		gun.ToggleZoom ();
	}

	public void MovePlayer(bool right){
		playerMove.Move (right);
	}

	public void StopPlayer(bool right){
		playerMove.Stop (right);
	}

	void ToggleScope(bool visible){
		scope.SetActive(visible);
		zoomSlider.SetActive(visible);
	}
	
	void ToggleCrosshair(bool visible){
		
		crossHair.SetActive (visible);
	}

	public void ToggleHeatVision(){
	
		if (heatVision == false) {
			heatVisionON();
			heatVision = true;
			myAudio.Stop ();
			myAudio.clip = heatV_ON_SFX;
			myAudio.Play ();
		} else {
		
			heatVisionOFF();
			heatVision = false;
			myAudio.Stop ();
			myAudio.clip = heatV_OFF_SFX;
			myAudio.Play ();
		}
	}

	void EnableBiteImage(string str){
		// Shows the bite overlay, plays the death sound and shakes the gun's camera, so a player
		// must already be spawned.
		biteImage.SetActive (true);
		myAudio.PlayOneShot (playerDeathSFX);
		gun.ShakeCamera ();
	}

}
