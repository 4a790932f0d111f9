/*
 * Drives the main menu. On load it resets the time scale, copies the item prices into PlayerPrefs,
 * seeds first-run values and labels the sound and shadow buttons in the saved language. Each
 * button handler then plays a click and either swaps the visible Menu through GameMenuManager or
 * flips a setting. PlayerPrefs is the shared state: the campaign, challenge and store components
 * on the same object and the Notifications script read and write the same keys. Update polls the
 * Finished flag to refresh the money, coin and energy displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour {


	private AudioSource myAudio;

	private CampaignPanelScript campaignScript;
	private ChallengesScript challengesScript;
	private StorePanelScript storeScript;

	public GameObject buyCoinsPanel;
	public GameObject exitPanel;

	public GameObject noAdsButton;

	public GameMenuManager menuManager;

	public Menu MainPanel;
	public Menu campaignPanel;
	public Menu storePanel;
	public Menu challangesPanel;
	public Menu settingsPanel;
	public Menu loadingPanel;

	/// <summary>
	/// Prices are set in the Inspector. Start copies each into PlayerPrefs on every menu load, so
	/// the stored prices follow these fields.
	/// </summary>
	public int specialSniperPrice;
	public int shotgunPrice;
	public int magazinex3Price;
	public int magazinex5Price;
	public int zoomx2Price;
	public int zoomx3Price;
	public int thermalPrice;
	/// <summary>
	/// UpdateValues refreshes every element of these arrays; an empty array skips that display.
	/// </summary>
	public Text[] myMoneyTexts;
	public Text[] mycoinsTexts;
	public Image[] energyBars;
	public Text soundText;
	public Text shadowsText;






	public AudioClip click1;
	public AudioClip click2;

	public GameObject Restore_Button;
	public GameObject Restore_Ads;
	void Start ()
	{

		// Resets the time scale and the physics step to Unity's defaults, so a time scale set
		// earlier does not carry into the menu.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f;  

		buyCoinsPanel.SetActive (false);
		exitPanel.SetActive (false);

		//Pay Check system
		PlayerPrefs.SetInt("SpecialSniperPrice" ,specialSniperPrice); 
		PlayerPrefs.SetInt("ShotgunPrice" , shotgunPrice);
		PlayerPrefs.SetInt("Magazinex3Price" , magazinex3Price);
		PlayerPrefs.SetInt("Magazinex5Price" , magazinex5Price);
		PlayerPrefs.SetInt("Zoomx2Price" , zoomx2Price);
		PlayerPrefs.SetInt("Zoomx3Price" , zoomx3Price);
		PlayerPrefs.SetInt("ThermalPrice" , thermalPrice);
		// The label names the action the button will take, not the current state: with volume 0 it
		// offers to enable sound. LanguageSelection 0 and 5 both use the English text, 1 to 3 pick
		// their own strings, and any other value falls to the last branch.
		if (AudioListener.volume == 0) {
			
			if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				soundText.text = "ENABLE SOUND";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
				soundText.text = "启用声音";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
				soundText.text = "Son activé";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
				soundText.text = "Sonido habilitado";
			else
				soundText.text = "Som ativado";

		} else {
			
			if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				soundText.text = "DISABLE SOUND";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
				soundText.text = "禁用声音";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
				soundText.text = "Son désactivé";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
				soundText.text = "Sonido desactivado";
			else
				soundText.text = "Som desativado";

		}

			// Shadows is 0 when off. Awake sets it to 1 on the first run, so a fresh install
			// starts with the disable label.
			if(PlayerPrefs.GetInt("Shadows") == 0){

				if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				shadowsText.text =  "ENABLE SHADOWS";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
					shadowsText.text =  "启用画面";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
					shadowsText.text =  "ACTIVER LES OMBRES";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
					shadowsText.text =  "HABILITAR SOMBRAS";
				else
					shadowsText.text =  "HABILITAR SOMBRAS";

			}else {
			
				if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				shadowsText.text =  "DISABLE SHADOWS";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
					shadowsText.text =  "禁用阴影";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
					shadowsText.text =  "Désactiver les ombres";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
					shadowsText.text =  "DESACTIVAR LAS SOMBRAS";
				else
					shadowsText.text =  "DESATIVAR SOMBRAS";
				
			}

			// Fills the money, coin and energy displays after the labels are set.
			UpdateValues ();


		}


	void OnEnable(){

	}

	void OnDisable(){

	}

	public void Update(){

		// Finished works as a one-shot flag: when it is 1 the displays refresh and the flag is
		// cleared, so the refresh happens once per set rather than every frame.
		if(PlayerPrefs.GetInt("Finished") == 1){
			UpdateValues ();
			PlayerPrefs.SetInt ("Finished", 0);
		}

		// The restore button shows only while all three VerifyValue keys are at least 1. A missing
		// key reads as 0 and hides the button, and this is rechecked every frame.
		if(PlayerPrefs.GetInt("VerifyValue1") >= 1 && PlayerPrefs.GetInt("VerifyValue2")>= 1 && PlayerPrefs.GetInt("VerifyValue3") >= 1){
			Restore_Button.SetActive(true);
		}else{
			Restore_Button.SetActive(false);
		}

	}
		

	void Awake(){

		// GetInt returns 0 for a missing key, so these checks seed defaults only on a fresh
		// install or after the prefs are cleared.
		if (PlayerPrefs.GetInt ("Campaign") == 0) {
			PlayerPrefs.SetInt ("Campaign", 1);
		}

		if (PlayerPrefs.GetInt ("ChallengeUnlocked") == 0) {
			PlayerPrefs.SetInt ("ChallengeUnlocked",1);
		}

		// The first run gives full energy of 10 and turns shadows on. UpdateValues and
		// Notifications both treat 10 as full.
		if (PlayerPrefs.GetInt ("FirstTime") == 0) {
			PlayerPrefs.SetInt ("FirstTime", 1);
			PlayerPrefs.SetInt ("Energy", 10);
			PlayerPrefs.SetInt ("Shadows", 1);
		}

		// Panel selects which menu opens first: 0 the main panel, 1 the campaign panel, any other
		// value the challenges panel. It is set in Awake, before any Start runs.
		if (PlayerPrefs.GetInt ("Panel") == 0) {
			menuManager.defaultMenu = MainPanel;
		} else if (PlayerPrefs.GetInt ("Panel") == 1) {
			menuManager.defaultMenu = campaignPanel;
		} else {
			menuManager.defaultMenu = challangesPanel;
		}

		// These components must sit on the same GameObject. A missing one leaves its field null,
		// and the handlers that use it fail.
		myAudio = GetComponent<AudioSource> ();
		campaignScript = GetComponent<CampaignPanelScript> ();
		challengesScript = GetComponent<ChallengesScript> ();
		storeScript = GetComponent<StorePanelScript> ();
	}



	public void UpdateValues(){
		for (int i = 0; i < myMoneyTexts.Length; i++) {

			myMoneyTexts [i].text = PlayerPrefs.GetInt ("MyMoney").ToString();

		}
		for (int i = 0; i < mycoinsTexts.Length; i++) {

			mycoinsTexts [i].text = PlayerPrefs.GetInt ("MyCoins").ToString();

		}
		for (int i = 0; i < energyBars.Length; i++) {

			// Energy is stored as an integer out of 10, so 7 gives a fill of 0.7. fillAmount is
			// limited to 0..1, so values above 10 show a full bar.
			energyBars [i].fillAmount = PlayerPrefs.GetInt ("Energy") * 1f / 10f;

		}

		// The button is only hidden here and never shown again, so once NoAds is 1 it stays hidden
		// for the scene.
		if (PlayerPrefs.GetInt ("NoAds") == 1) {
			noAdsButton.SetActive (false);
		}
	}





	/// <summary>
	/// Refreshes the store before showing it, then starts the NoAds purchase through the store
	/// component.
	/// </summary>
	public void BuyNoAds(){
		myAudio.PlayOneShot (click2);
		storeScript.UpdateValues ();
		menuManager.ChangeMenu (storePanel);
		storeScript.BuyUsingCoins ("NoAds");
	}



	public void ToggleSound(){

		myAudio.PlayOneShot (click2);
		// Sound is muted by setting the global listener volume to 0 and restored by setting it to
		// 1. The volume is not written to PlayerPrefs, and the label again names the next action.
		if (AudioListener.volume == 0) {
			AudioListener.volume = 1;
			if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				soundText.text =  "DISABLE SOUND";
			
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
				soundText.text =  "禁用声音";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
				soundText.text =  "Son désactivé";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
				soundText.text =  "Sonido desactivado";
			else
				soundText.text =  "Som desativado";
		} 

	else {
			AudioListener.volume = 0;
			if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				soundText.text =  "ENABLE SOUND";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
				soundText.text =  "启用声音";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
				soundText.text =  "Son activé";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
				soundText.text =  "Sonido habilitado";
			else
				soundText.text =  "Som ativado";
		}
		

	}


	public void ToggleShadows(){

		myAudio.PlayOneShot(click2);
		// Unlike sound, the shadows choice is stored in PlayerPrefs, so it outlasts the scene.
		// This method only stores the flag and relabels the button.
		if (PlayerPrefs.GetInt ("Shadows") == 0) {
			PlayerPrefs.SetInt ("Shadows", 1);
			if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				shadowsText.text =  "DISABLE SHADOWS";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
				shadowsText.text =  "禁用阴影";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
				shadowsText.text =  "Désactiver les ombres";
			else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
				shadowsText.text =  "DESACTIVAR LAS SOMBRAS";
			else
				shadowsText.text =  "DESATIVAR SOMBRAS";
		}
		else {
			PlayerPrefs.SetInt ("Shadows", 0);
			
			if(PlayerPrefs.GetInt("LanguageSelection") == 0 || PlayerPrefs.GetInt("LanguageSelection") == 5 )
				shadowsText.text =  "ENABLE SHADOWS";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 1)
					shadowsText.text =  "启用画面";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 2)
					shadowsText.text =  "ACTIVER LES OMBRES";
				else if (PlayerPrefs.GetInt ("LanguageSelection") == 3)
					shadowsText.text =  "HABILITAR SOMBRAS";
				else
					shadowsText.text =  "HABILITAR SOMBRAS";
			
		}


	}


	public void CampaignPanel(){
		myAudio.PlayOneShot (click2);

		// Gun is reset to 0 before the campaign panel opens. PlayerControl reads Gun to pick which
		// player prefab to spawn.
		PlayerPrefs.SetInt ("Gun", 0);
		campaignScript.UpdateValues ();
		menuManager.ChangeMenu(campaignPanel);

	}

	public void ChallengesPanel(){
		myAudio.PlayOneShot (click2);
		challengesScript.UpdateValues ();
		menuManager.ChangeMenu(challangesPanel);

	}

	public void StorePanel(){
		myAudio.PlayOneShot (click2);
		storeScript.UpdateValues ();
		menuManager.ChangeMenu(storePanel);

	}

	public void SettingsPanel(){
		myAudio.PlayOneShot (click2);
		menuManager.ChangeMenu(settingsPanel);

	}
	/// <summary>
	/// Plays no click, unlike the other navigation handlers.
	/// </summary>
	public void LoadingPanel(){
		menuManager.ChangeMenu(loadingPanel);
		
	}


	public void Back(){
		myAudio.PlayOneShot (click2);
		menuManager.ChangeMenu(MainPanel);

	}

	public void BuyCoins(){
		myAudio.PlayOneShot (click1);
		buyCoinsPanel.SetActive (true);
	}

	public void DisableCoinsPanel(){
		
		myAudio.PlayOneShot (click2);
		buyCoinsPanel.SetActive (false);
	}



	public void Credits(){
		myAudio.PlayOneShot (click2);
		menuManager.ChangeMenu(loadingPanel);
		// The loading panel is shown first so that it is visible while the Credits scene loads in
		// the background.
		Application.LoadLevelAsync ("Credits");
	}

	public void ExitPanel(){

		myAudio.PlayOneShot (click2);
		exitPanel.SetActive (true);
	}

	public void Exit(){
	
		myAudio.PlayOneShot (click2);
		

		// Application.Quit has no effect when running in the editor.
		Application.Quit();
	}
	
	public void DontExit(){
		
		myAudio.PlayOneShot (click2);
		exitPanel.SetActive (false);
	}

	public void MoreApps(){
		
		myAudio.PlayOneShot (click2);
		// Opens the store listing outside the app.
		Application.OpenURL(
			"https://play.google.com/store/apps/developer?id=Example+Studio" );
		
	}


	public void RateUs(){
		
		myAudio.PlayOneShot (click2);
		Application.OpenURL(
		"https://play.google.com/store/apps/details?id=com.example.deerhunter19.sniper3d.shootinggames"
			 );
		
	}


}
