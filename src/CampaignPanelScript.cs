/*
 * Drives the campaign loadout panel, where every choice is kept in PlayerPrefs rather than in
 * fields. Each Change method plays a click, steps one stored key, then calls UpdateValues.
 * UpdateValues rereads all the keys and rebuilds the texts, gun models, lock icon and hunt button
 * from them. currentGunNum is the only cached state: UpdateValues writes it and ChangeGun reads
 * it. StartHunt spends energy, marks a campaign run and loads the chosen level scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CampaignPanelScript : MonoBehaviour {
	private AudioSource myAudio;
	private MainMenuScript mainMenu;
	public GameObject[] guns;
	public GameObject energyNote;
	public GameObject lockImage;
	public GameObject zoomButton;
	public GameObject thermalButton;
	public GameObject noEnergyGlow1;
	public GameObject noEnergyGlow2;
	public Text zoomText;
	public Text magazineText;
	public Text thermalText;
	public Button gotoHuntButton;
	public AudioClip click1;
	public AudioClip click2;
	private int currentGunNum;

	/// <summary>
	/// The panel refreshes here only when the stored panel is 1; otherwise it waits for a Change
	/// method or an outside caller to run UpdateValues.
	/// </summary>
	void Start(){
		if (PlayerPrefs.GetInt ("Panel") == 1)
			UpdateValues ();
	}

	void Awake(){
		mainMenu = GetComponent<MainMenuScript> ();
		myAudio = GetComponent<AudioSource> ();
	}

	public void UpdateValues(){
		if (PlayerPrefs.GetInt ("Zoom") == 0)
			zoomText.text = "ZOOM x1";
		else if (PlayerPrefs.GetInt ("Zoom") == 1)
			zoomText.text = "ZOOM x2";
		else
			zoomText.text = "ZOOM x3";

		if (PlayerPrefs.GetInt ("Magazine") == 0)
			magazineText.text = "MAGAZINE x1";
		else if (PlayerPrefs.GetInt ("Magazine") == 1)
			magazineText.text = "MAGAZINE x3";
		else
			magazineText.text = "MAGAZINE x5";

		if (PlayerPrefs.GetInt ("Thermal") == 0)
			thermalText.text = "THERMAL VISION OFF";
		else
			thermalText.text = "THERMAL VISION ON";

		// All four models are hidden first, so after the branches below exactly one stays active.
		guns [0].SetActive (false);
		guns [1].SetActive (false);
		guns [2].SetActive (false);
		guns [3].SetActive (false);

		// Gun 0 has two models: with Zoom at 1 or more, guns[1] replaces guns[0], and the lock
		// then depends on ZoomUnlocked instead of GunsUnlocked.
		if (PlayerPrefs.GetInt ("Gun") == 0) {
			currentGunNum = 0;
			guns [0].SetActive (true);
			lockImage.SetActive (false);
			gotoHuntButton.interactable = true;
			zoomButton.SetActive (true);
			thermalButton.SetActive (false);

			if (PlayerPrefs.GetInt ("Zoom") >= 1) {
				guns [0].SetActive (false);
				guns [1].SetActive (true);
				zoomButton.SetActive (true);
				thermalButton.SetActive (true);

				if (PlayerPrefs.GetInt ("ZoomUnlocked") == 0) {
					lockImage.SetActive (true);
					gotoHuntButton.interactable = false;
				}
			}
		} else if (PlayerPrefs.GetInt ("Gun") == 1) {
			currentGunNum = 1;
			guns [2].SetActive (true);
			zoomButton.SetActive (true);
			thermalButton.SetActive (true);

			if (PlayerPrefs.GetInt ("GunsUnlocked") >= 1) {
				lockImage.SetActive (false);
				gotoHuntButton.interactable = true;
			} else {
				lockImage.SetActive (true);
				gotoHuntButton.interactable = false;
			}
		} else {
			// Any stored Gun value other than 0 or 1 lands here and is shown as gun 2.
			currentGunNum = 2;
			guns [3].SetActive (true);
			zoomButton.SetActive (false);
			thermalButton.SetActive (false);

			if (PlayerPrefs.GetInt ("GunsUnlocked") >= 2) {
				lockImage.SetActive (false);
				gotoHuntButton.interactable = true;
			} else {
				lockImage.SetActive (true);
				gotoHuntButton.interactable = false;
			}
		}

		// This check runs after the gun checks, so having no energy always disables the hunt
		// button. With energy left, the button keeps whatever the lock check set.
		if (PlayerPrefs.GetInt ("Energy") <= 0) {
			energyNote.SetActive (true);

			gotoHuntButton.interactable = false;
			noEnergyGlow1.SetActive (true);
			noEnergyGlow2.SetActive (true);
		} else {
			energyNote.SetActive (false);
			noEnergyGlow1.SetActive (false);
			noEnergyGlow2.SetActive (false);
		}
	}

	public void ChangeGun(int direction){
		myAudio.PlayOneShot (click2);

		// Cycles 0, 1, 2, 0 for a positive direction and the reverse otherwise. For example,
		// currentGunNum 2 with direction -1 stores Gun 1.
		switch (currentGunNum) {
		case 0:
			if (direction > 0)
				PlayerPrefs.SetInt ("Gun", 1);
			else
				PlayerPrefs.SetInt ("Gun", 2);
			break;
		case 1:
			if (direction > 0)
				PlayerPrefs.SetInt ("Gun", 2);
			else
				PlayerPrefs.SetInt ("Gun", 0);
			break;
		case 2:
			if (direction > 0)
				PlayerPrefs.SetInt ("Gun", 0);
			else
				PlayerPrefs.SetInt ("Gun", 1);
			break;
		}

		UpdateValues ();
	}

	public void ChangeZoom(){
		myAudio.PlayOneShot (click2);

		// Zoom advances only as far as ZoomUnlocked allows and wraps to 0 past that step. With
		// ZoomUnlocked 1, Zoom goes 0, 1, 0. Stored values outside 0 to 2 are left unchanged.
		switch (PlayerPrefs.GetInt ("Zoom")) {
		case 0:
			if (PlayerPrefs.GetInt ("ZoomUnlocked") >= 1)
				PlayerPrefs.SetInt ("Zoom", 1);
			break;
		case 1:
			if (PlayerPrefs.GetInt ("ZoomUnlocked") >= 2)
				PlayerPrefs.SetInt ("Zoom", 2);
			else
				PlayerPrefs.SetInt ("Zoom", 0);
			break;
		case 2:
			PlayerPrefs.SetInt ("Zoom", 0);
			break;
		}

		UpdateValues ();								
	}

	public void ChangeMagazine(){
		myAudio.PlayOneShot (click2);

		// Steps the same way as ChangeZoom, limited by MagazineUnlocked.
		switch (PlayerPrefs.GetInt ("Magazine")) {
		case 0:
			if (PlayerPrefs.GetInt ("MagazineUnlocked") >= 1)
				PlayerPrefs.SetInt ("Magazine", 1);
			break;
		case 1:
			if (PlayerPrefs.GetInt ("MagazineUnlocked") >= 2)
				PlayerPrefs.SetInt ("Magazine", 2);
			else
				PlayerPrefs.SetInt ("Magazine", 0);
			break;
		case 2:
			PlayerPrefs.SetInt ("Magazine", 0);
			break;
		}

		UpdateValues ();	
	}

	public void ChangeThermal(){
		myAudio.PlayOneShot (click2);

		// Turning thermal on needs UnlockedThermalVision equal to 1; turning it off is always
		// allowed.
		if (PlayerPrefs.GetInt ("Thermal") == 0) {
			if (PlayerPrefs.GetInt ("UnlockedThermalVision") == 1)
				PlayerPrefs.SetInt ("Thermal", 1);
		}
		else
			PlayerPrefs.SetInt ("Thermal", 0);

		UpdateValues ();
	}

	public void StartHunt(){
		// Once the campaign is complete, a random level is picked. The int Range excludes 50, so
		// the result is Level10 to Level49.
		if (PlayerPrefs.GetInt ("CampaignComplete") == 1)
			PlayerPrefs.SetInt ("Campaign", Random.Range (10, 50));
		
		myAudio.PlayOneShot (click1);
		mainMenu.LoadingPanel ();
		// Energy is spent before the scene loads, and only when InfiniteEnergy is 0.
		if (PlayerPrefs.GetInt ("InfiniteEnergy") == 0)
			PlayerPrefs.SetInt ("Energy", PlayerPrefs.GetInt ("Energy") - 1);
		PlayerPrefs.SetInt ("CampaignLoaded", 1);
		Application.LoadLevelAsync ("Level" + PlayerPrefs.GetInt ("Campaign"));
	}
}
